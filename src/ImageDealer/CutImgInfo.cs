/*
 * Carries one crop result, the cut bitmap with its position and size, which CutImage fills in
 * source pixels.
 */
using System.Windows.Media.Imaging;

namespace SoldeRo.ImageDealer
{
    public class CutImgInfo
    {
        public BitmapSource Bitmap { get; set; }
        public double X { get; internal set; }
        public double Y { get; internal set; }
        public double Width { get; internal set; }
        public double Height { get; internal set; }
    }
}
