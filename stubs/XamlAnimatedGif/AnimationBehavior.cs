// Stand-in for XamlAnimatedGif (not served by any registry here): shows the picture at the Uri
// in the Image, first frame only, with no animation.
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace XamlAnimatedGif
{
    public static class AnimationBehavior
    {
        public static void SetSourceUri(Image image, Uri uri)
        {
            if (uri == null)
            {
                image.Source = null;
                return;
            }
            try
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.UriSource = uri;
                // Loaded at once, so the file is not held open and can be rewritten later.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.EndInit();
                image.Source = bitmap;
            }
            catch (Exception)
            {
                // A file that is missing or no picture (a video) shows nothing, as a failed load
                // does in the library.
                image.Source = null;
            }
        }
    }
}
