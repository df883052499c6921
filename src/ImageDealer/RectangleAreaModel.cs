using System.Windows.Controls;

namespace SoldeRo.ImageDealer
{
    /// <summary>
    /// 表示一个矩形
    /// </summary>
    public class RectangleAreaModel
    {
        /// <summary>
        /// X坐标
        /// </summary>
        public double X { get;internal set; }
        /// <summary>
        /// Y坐标
        /// </summary>
        public double Y { get;internal set; }
        /// <summary>
        /// 宽
        /// </summary>
        public double Width { get;internal set; }
        /// <summary>
        /// 高
        /// </summary>
        public double Height { get;internal set; }

        /// <summary>
        /// Setters are internal, so only code in this assembly, such as the clamping in mouse
        /// handling, can change a rectangle after creation.
        /// </summary>
        public RectangleAreaModel()
        {
        }
    }
}
