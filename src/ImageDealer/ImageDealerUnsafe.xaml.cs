/*
 * Lets the user place a crop rectangle, ImageArea, over the displayed SourceImage inside MainGrid,
 * and reports the pixels under it through OnCutImage. Pressing one of the named handle rectangles
 * starts a resize and records which edge or corner was grabbed. Pressing inside ImageArea starts a
 * move. Each mouse move then recomputes ImageArea's size and Left/Top margin in MainGrid
 * coordinates, clamps it to the shown image, and calls CutImage, which scales that display
 * rectangle to source pixels and copies them. Mouse up or leave ends the action, and setting
 * BitSource or loading the view also triggers a crop.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace SoldeRo.ImageDealer
{
    /// <summary>
    /// ImageDealerUnsafe.xaml 的交互逻辑
    /// </summary>
    public partial class ImageDealerUnsafe : UserControl
    {
        /// <summary>
        /// What the current press is doing. UserControl_MouseMove acts only on Drag or DragMove,
        /// and MouseUp and MouseLeave set it back to None.
        /// </summary>
        private enum MouseActionEx
        {
            /// <summary>
            /// 拉伸截取区域大小
            /// </summary>
            Drag,
            /// <summary>
            /// 拖拽移动截取区域
            /// </summary>
            DragMove,
            /// <summary>
            /// 无动作
            /// </summary>
            None
        }
        /// <summary>
        /// Which handle started a resize. CalculatedArea picks its formula from this and returns
        /// null for None.
        /// </summary>
        private enum MouseLocationEnum
        {
            None,
            Left,
            Right,
            Up,
            LeftUp,
            RightUp,
            Down,
            RightDown,
            LeftDown
        }

        public delegate void CutImageDelegate(CutImgInfo cutImgInfo);

        /// <summary>
        /// Called from CutImage after each crop that succeeds, and only when it is set. A crop that
        /// throws is logged and makes no call.
        /// </summary>
        public CutImageDelegate OnCutImage;

        private BitmapImage _BitSource = null;
        public BitmapImage BitSource
        {
            get
            {
                return _BitSource;
            }
            // Shows the image, then sizes ImageArea as a square whose side is the image's shorter
            // side, scaled so the longer side is at most 420. Example: 300 by 600 gives 420 / 600
            // * 300 = 210. 800 by 400 gives 420 / 800 * 400 = 210. 200 by 300 stays 200. A crop
            // follows at once.
            set
            {
                _BitSource = value;
                SourceImage.Source = value;
                if (BitSource.Width < BitSource.Height)
                {
                    double width = BitSource.Width;
                    if (BitSource.Height > 420)
                    {
                        width = 420.0 / BitSource.Height * BitSource.Width;
                    }
                    ImageArea.Width = width;
                    ImageArea.Height = width;
                }
                else
                {
                    double height = BitSource.Height;
                    if (BitSource.Width > 420)
                    {
                        height = 420.0 / BitSource.Width * BitSource.Height;
                    }
                    ImageArea.Width = height;
                    ImageArea.Height = height;
                }
                CutImage();
            }
        }

        //截取区域在原图的最大边距
        public double MaxMargin = 0;
       
        /// <summary>
        /// Applied at the start of each resize move, but CalculatedArea replaces it with the
        /// handle's resize cursor in the same step.
        /// </summary>
        private Cursor MouseCursor = Cursors.Arrow;

        /// <summary>
        /// Pointer position and ImageArea's top-left in MainGrid at the press that began a move.
        /// DragMove adds the pointer's travel since then to that top-left.
        /// </summary>
        private Point MouseDownPoint;
        private Point MouseDownLocate;

        private MouseActionEx Action { get; set; }
        private double BorderWidth = 1;
        
        private MouseLocationEnum MouseLocation = MouseLocationEnum.None;
     
        public ImageDealerUnsafe()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the resized area in MainGrid coordinates from the pointer (MouseButtonLocate) and
        /// the area's current top-left (Locate). The edges opposite the dragged handle stay fixed,
        /// and the matching resize cursor is set. Left and top handles move the origin to the
        /// pointer and grow the size by how far it moved out. Example: an area at X 100 and width
        /// 200 (right edge 300), with the pointer at X 80, gives X 80 and width 220, so the right
        /// edge is still 300. Right and bottom handles keep the origin and set the size to pointer
        /// minus origin. Nothing is clamped here.
        /// </summary>
        private RectangleAreaModel CalculatedArea(Point MouseButtonLocate, bool IsRectangle, Point Locate)
        {
            double borderWidth = BorderWidth;

            double imagewidth = ImageArea.ActualWidth;
            double imageHeight = ImageArea.ActualHeight;

            Point p = new Point(0, 0);
            
            double Width = 0;
            double Height = 0;
            switch (MouseLocation)
            {
                case MouseLocationEnum.Left:
                    this.Cursor = Cursors.SizeWE;
                    Width = imagewidth + (Locate.X - MouseButtonLocate.X);
                    Height = imageHeight;
                    p = new Point(MouseButtonLocate.X, Locate.Y);
                    break;
                case MouseLocationEnum.LeftUp:
                    this.Cursor = Cursors.SizeNWSE;
                    Width = imagewidth + (Locate.X - MouseButtonLocate.X);
                    Height = imageHeight + (Locate.Y - MouseButtonLocate.Y);
                    p = new Point(MouseButtonLocate.X, MouseButtonLocate.Y);
                    break;
                case MouseLocationEnum.Up:
                    this.Cursor = Cursors.SizeNS;
                    Width = imagewidth;
                    Height = imageHeight + (Locate.Y - MouseButtonLocate.Y);
                    p = new Point(Locate.X, MouseButtonLocate.Y);
                    break;
                case MouseLocationEnum.RightUp:
                    this.Cursor = Cursors.SizeNESW;
                    Width = MouseButtonLocate.X - Locate.X;
                    Height = imageHeight + (Locate.Y - MouseButtonLocate.Y);
                    p = new Point(Locate.X, MouseButtonLocate.Y);
                    break;
                case MouseLocationEnum.Right:
                    this.Cursor = Cursors.SizeWE;
                    Width = MouseButtonLocate.X - Locate.X;
                    Height = imageHeight;
                    p = new Point(Locate.X, Locate.Y);
                    break;
                case MouseLocationEnum.RightDown:
                    this.Cursor = Cursors.SizeNWSE;
                   
                    Height = MouseButtonLocate.Y - Locate.Y;

                    Width = MouseButtonLocate.X - Locate.X;
                    p = new Point(Locate.X, Locate.Y);
                    break;
                case MouseLocationEnum.Down:
                    this.Cursor = Cursors.SizeNS;
                    Height = MouseButtonLocate.Y - Locate.Y;
                    Width = imagewidth;
                    p = new Point(Locate.X, Locate.Y);
                    break;
                case MouseLocationEnum.LeftDown:
                    this.Cursor = Cursors.SizeNESW;
                    Width = imagewidth + (Locate.X - MouseButtonLocate.X);
                    Height = MouseButtonLocate.Y - Locate.Y;
                    p = new Point(MouseButtonLocate.X, Locate.Y);
                    break;
                default:
                    return null;
            }
            return new RectangleAreaModel() { X = p.X, Y = p.Y, Width = Width, Height = Height };
        }

        /// <summary>
        /// Maps ImageArea's box on screen to pixels of BitSource and copies them into a new bitmap
        /// with the same format and palette. It then passes that bitmap, with its pixel rectangle,
        /// to OnCutImage. It runs on every resize or move step, so it runs often during a drag.
        /// </summary>
        public void CutImage()
        {
            if (BitSource != null)
            {
                try
                {
                    double CWidth = ImageArea.ActualWidth;
                    double CHeight = ImageArea.ActualHeight;
                    double SWidth = SourceImage.ActualWidth;
                    double SHeight = SourceImage.ActualHeight;
                    var image =BitSource;
                    /// 截取区域相对位置
                    Point p = SourceImage.TransformToAncestor(MainGrid).Transform(new Point(0, 0));
                    // Shifting ImageArea's origin by minus the image's origin gives the area's
                    // offset from the image's top-left corner, in display units.
                    Point point = ImageArea.TransformToAncestor(MainGrid).Transform(new Point(-p.X, -p.Y));
                    /// 截取区域
                    int thisCropWidth = (int)(CWidth * 1.0 / SWidth * image.PixelWidth);
                    int thisCropHeight = (int)((CHeight * 1.0 / SHeight) * image.PixelHeight);
                    int thisLeft = (int)(point.X * 1.0 / SWidth * image.PixelWidth);
                    int thisTop = (int)(point.Y * 1.0 / SHeight * image.PixelHeight);

                    Int32Rect rect = new Int32Rect(thisLeft, thisTop, thisCropWidth, thisCropHeight);

                    // Bytes per row, rounded up to whole bytes. Example: 400 px at 32 bits per pixel
                    // is 1600 bytes. The buffer holds exactly Height rows of this size, and the crop
                    // keeps the source's pixel format.
                    int stride = (rect.Width * image.Format.BitsPerPixel + 7) / 8;
                    byte[] data = new byte[rect.Height * stride];
                    image.CopyPixels(rect, data, stride, 0);
                    var NewImage = BitmapSource.Create(thisCropWidth, thisCropHeight, 0.0, 0.0, image.Format, image.Palette, data, stride);

                    if (OnCutImage != null)
                    {
                        CutImgInfo cutImgInfo = new CutImgInfo();
                        cutImgInfo.Bitmap = NewImage;
                        cutImgInfo.Width = thisCropWidth;
                        cutImgInfo.Height = thisCropHeight;
                        cutImgInfo.X = thisLeft;
                        cutImgInfo.Y = thisTop;
                        OnCutImage(cutImgInfo);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the mapping, the copy or the handler only logs its
                    // message, and no crop is reported for that step.
                    LogHelper.Error(ex.Message);
                }
            }
        }

        private RenderTargetBitmap RenderVisualToBitmap(Visual visual, int nLeft, int nTop, int nWidth, int nHeight)
        {
            RenderTargetBitmap target = new RenderTargetBitmap(nWidth, nHeight, nLeft, nTop, PixelFormats.Default);
            target.Render(visual);

            return target;
        }

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Returns null on any failure instead of throwing. The GDI bitmap made on the way is
        /// deleted.
        /// </summary>
        public BitmapSource ToBitmapSource(System.Drawing.Bitmap bmp)
        {
            BitmapSource bitmapSource;
            // Starts at Zero so the finally block has a value to pass to DeleteObject even when
            // GetHbitmap throws.
            IntPtr hBitmap = IntPtr.Zero;
            try
            {
                hBitmap = bmp.GetHbitmap();
                bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            catch
            {
                bitmapSource = null;
            }
            finally
            {
                // GetHbitmap creates a GDI object that the managed Bitmap does not own. Deleting
                // it here releases it whether or not the conversion succeeded.
                DeleteObject(hBitmap);
            }
            return bitmapSource;
        }

        /// <summary>
        /// Decides what the following moves do. Any Rectangle under the pointer starts a resize,
        /// with the edge read from its name. A name outside the list leaves MouseLocation at None,
        /// so the moves change nothing. Any other press records the start point.
        /// </summary>
        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Cleared first so that a press off a handle never reuses the edge of an earlier
            // resize.
            MouseLocation = MouseLocationEnum.None;

            if (e.OriginalSource.GetType() == typeof(Rectangle))
            {
                Rectangle rect = e.OriginalSource as Rectangle;
                switch (rect.Name)
                {
                    case "R_Left":
                        MouseLocation = MouseLocationEnum.Left;
                        break;
                    case "R_LeftUp":
                        MouseLocation = MouseLocationEnum.LeftUp;
                        break;
                    case "R_Up":
                        MouseLocation = MouseLocationEnum.Up;
                        break;
                    case "R_RightUp":
                        MouseLocation = MouseLocationEnum.RightUp;
                        break;
                    case "R_Right":
                        MouseLocation = MouseLocationEnum.Right;
                        break;
                    case "R_RightDown":
                        MouseLocation = MouseLocationEnum.RightDown;
                        break;
                    case "R_Down":
                        MouseLocation = MouseLocationEnum.Down;
                        break;
                    case "R_LeftDown":
                        MouseLocation = MouseLocationEnum.LeftDown;
                        break;
                    default:
                        MouseLocation = MouseLocationEnum.None;
                        break;
                }
                Action = MouseActionEx.Drag;
            }
            else
            {
                MouseDownPoint = e.GetPosition(MainGrid);
                MouseDownLocate = ImageArea.TransformToAncestor(MainGrid).Transform(new Point(0, 0));
                // The comparisons are strict, so a press exactly on the area's border starts no
                // move. A press outside leaves Action as it was, which is None after MouseUp or
                // MouseLeave.
                if (MouseDownLocate.X < MouseDownPoint.X && MouseDownPoint.X < MouseDownLocate.X + ImageArea.ActualWidth
                && MouseDownLocate.Y < MouseDownPoint.Y && MouseDownPoint.Y < MouseDownLocate.Y + ImageArea.ActualHeight)
                {
                    Action = MouseActionEx.DragMove;
                }
            }
        }

        private void UserControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Ends either action and resets the cursor that CalculatedArea may have changed.
            Action = MouseActionEx.None;
            this.Cursor = Cursors.Arrow;
        }

        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            /// 当前鼠标位置
            Point pm = e.GetPosition(MainGrid);

            /// 截取区域坐标
            Point cp = ImageArea.TransformToAncestor(MainGrid).Transform(new Point(0, 0));
            // Hand over the area, edges included, and arrow elsewhere. A resize below replaces
            // this.
            if (cp.X <= pm.X && pm.X <= cp.X + ImageArea.ActualWidth && cp.Y <= pm.Y && pm.Y <= cp.Y + ImageArea.ActualHeight)
                this.Cursor = Cursors.Hand;
            else
                this.Cursor = Cursors.Arrow;

            Point ip = SourceImage.TransformToAncestor(MainGrid).Transform(new Point(0, 0));
            if (Action == MouseActionEx.Drag)
            {
                this.Cursor = MouseCursor;

                var rect = CalculatedArea(pm, true, cp);
                if (rect != null)
                {
                    // Keeps the area on the image: left and top no less than the image's origin,
                    // right and bottom at least MaxMargin inside its far edges. Example: an image
                    // at X 40 that is 420 wide (right edge 460), MaxMargin 2, and an area at X 300
                    // with width 200 give width 460 - 300 - 2 = 158.
                    if (rect.X < ip.X) rect.X = ip.X;
                    if (rect.Y < ip.Y) rect.Y = ip.Y;
                    if (rect.X + rect.Width + MaxMargin > ip.X + SourceImage.ActualWidth)
                        rect.Width = ip.X + SourceImage.ActualWidth - rect.X - MaxMargin;
                    if (rect.Y + rect.Height + MaxMargin > ip.Y + SourceImage.ActualHeight)
                        rect.Height = ip.Y + SourceImage.ActualHeight - rect.Y - MaxMargin;

                    // A handle dragged past the opposite edge leaves no area rather than a negative
                    // size.
                    ImageArea.Width = Math.Max(rect.Width, 0);
                    ImageArea.Height = Math.Max(rect.Height, 0);
                    // Left and Top alignment make the Margin's left and top place the area
                    // directly, instead of relative to a stretched layout.
                    ImageArea.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Left);
                    ImageArea.SetValue(VerticalAlignmentProperty, VerticalAlignment.Top);
                    ImageArea.SetValue(MarginProperty, new Thickness(rect.X, rect.Y, 0, 0));

                    CutImage();
                }
            }
            else if (Action == MouseActionEx.DragMove)
            {
                // The new top-left is the top-left at the press plus how far the pointer has moved
                // since.
                double DX = MouseDownLocate.X + (pm.X - MouseDownPoint.X);
                double DY = MouseDownLocate.Y + (pm.Y - MouseDownPoint.Y);

                double minx = MaxMargin + (MainGrid.ActualWidth - SourceImage.ActualWidth) / 2; //控件内数据区域左上角的坐标
                // Lower bounds treat the image as centred in MainGrid, plus MaxMargin. Example:
                // MainGrid 500 wide, an image 420 wide and MaxMargin 0 give a minimum X of 40.
                double miny = MaxMargin + (MainGrid.ActualHeight - SourceImage.ActualHeight) / 2;

                double maxX = ip.X + SourceImage.ActualWidth;//控件内数据区域右下角的坐标
                double maxY = ip.Y + SourceImage.ActualHeight;

                double width = ImageArea.ActualWidth + MaxMargin;//截取面板+边线有一个边界值，不能碰到，否则截取会出现边界框线，故MaxMargin
                double height = ImageArea.ActualHeight + MaxMargin;

                if (DX < minx) DX = minx;
                if (DY < miny) DY = miny;

                // The far-edge clamp runs after the near-edge one, so it wins when the area plus
                // MaxMargin is wider than the room available.
                if (DX + width > maxX)
                {
                    DX = maxX - width;
                }
                if (DY + height > maxY)
                {
                    DY = maxY - height;
                }
                // Pins the current rendered size as an explicit size before alignment switches to
                // Left and Top, so a move never changes the area's size.
                ImageArea.Width = ImageArea.ActualWidth;
                ImageArea.Height = ImageArea.ActualHeight;
                ImageArea.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Left);
                ImageArea.SetValue(VerticalAlignmentProperty, VerticalAlignment.Top);
                ImageArea.SetValue(MarginProperty, new Thickness(DX, DY, 0, 0));

                CutImage();

            }
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            Action = MouseActionEx.None;

        }

        /// <summary>
        /// Re-crops whenever the area's size changes, including the layout after BitSource sets a
        /// new square. During a resize this can run in addition to the direct CutImage call.
        /// </summary>
        private void ImageArea_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            
            CutImage();
        }
        /// <summary>
        /// Values from setImageAreaParameter, held until onViewLoad runs. A width or height of -1
        /// means none were given.
        /// </summary>
        double initX = 0;
        double initY = 0;
        double initWidth = -1;
        double initHeight = -1;
        bool isload = false;
        /// <summary>
        /// Marks the view loaded, applies the last deferred area if one was stored, then crops
        /// once.
        /// </summary>
        private void onViewLoad(object sender, RoutedEventArgs e)
        {
            isload = true;
            if(initWidth != -1 && initHeight!=-1)
            {
                setImageAreaParameter(initX, initY, initWidth, initHeight);
            }
            CutImage();
        }

        /// <summary>
        /// Places the area from a rectangle in source pixels by scaling with displayed size per
        /// pixel. Example: an image shown 420 wide with 840 pixels gives 0.5, so x 100 and width
        /// 200 become an offset of 50 from the image's left and a width of 100. Before load, only
        /// the latest values are kept. BitSource must be set, since its pixel size is read.
        /// </summary>
        public void setImageAreaParameter(double x,double y,double  width,double  height)
        {
            Console.WriteLine("is loaded " + isload.ToString());
            if (!isload)
            {
                initX = x;
                initY = y;
                initWidth = width;
                initHeight = height;
                return;
            }
            //截取区域的宽和高
            ImageArea.Width = SourceImage.ActualWidth / BitSource.PixelWidth * width;
            ImageArea.Height = SourceImage.ActualHeight / BitSource.PixelHeight * height;

            ImageArea.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Left);
            ImageArea.SetValue(VerticalAlignmentProperty, VerticalAlignment.Top);
            /// 截取区域相对位置
            Point p = SourceImage.TransformToAncestor(MainGrid).Transform(new Point(0, 0));
            double left = p.X + SourceImage.ActualWidth/ BitSource.PixelWidth * x;
            double top = p.Y + SourceImage.ActualHeight / BitSource.PixelHeight * y;
            ImageArea.SetValue(MarginProperty, new Thickness(left, top, 0, 0));
        }
    }
}
