/*
 * A WPF control that shows either a picture (animated GIFs included, through XamlAnimatedGif) or a
 * muted, looping video from a path under the program's folder, with an optional value-and-unit
 * caption. Its CLR property setters do the work: each one changes the child elements and then
 * stores the value in its dependency property. ImgType reads SourceUrl and the panel size,
 * DataType reads MyLanguage, and DataValue reads DataType, DataUnit and CPUWarnValue, so those
 * must be set first. When a video ends, it restarts and the control raises the bubbling
 * PlayComplete routed event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using XamlAnimatedGif;

namespace SoldeRo.UserControls
{
    /// <summary>
    /// ImageVideo.xaml 的交互逻辑
    /// </summary>
    public partial class ImageVideo : UserControl
    {
        #region 播放状态变更事件

        /// <summary>
        /// CLR wrapper for PlayCompleteEvent, so handlers can be attached with +=. It is raised
        /// once each time the video reaches its end.
        /// </summary>
        public event RoutedEventHandler PlayComplete
        {
            add { this.AddHandler(PlayCompleteEvent, value); }
            remove { this.RemoveHandler(PlayCompleteEvent, value); }
        }

        #endregion

        public ImageVideo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Default is Image. The ImgType setter stores the new value here only after it has
        /// switched the visible element.
        /// </summary>
        public static DependencyProperty imgType =
            DependencyProperty.Register("ImgType", typeof(ImageType), typeof(ImageVideo), new FrameworkPropertyMetadata(ImageType.Image));

        /// <summary>
        /// A bubbling routed event, so a handler on any ancestor element also receives it.
        /// </summary>
        public static readonly RoutedEvent PlayCompleteEvent =
            EventManager.RegisterRoutedEvent("PlayCompleteEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ImageVideo));



        /// <summary>
        /// 媒体类型
        /// </summary>
        public ImageType ImgType
        {
            get { return (ImageType)GetValue(imgType); }
            set
            {
                //图片路径
                Uri uri = new Uri(System.Windows.Forms.Application.StartupPath + SourceUrl, UriKind.RelativeOrAbsolute);

                // uri was built from SourceUrl at this moment, so SourceUrl must be set before
                // ImgType. It is appended straight to the program's folder, so it needs a
                // leading separator, as in "\a.gif".
                if (value == ImageType.Image)
                {

                    // Only one of the two elements is visible at a time; the other is collapsed so
                    // it takes no layout space.
                    MyImage.Visibility = Visibility.Visible;
                    MyVideo.Visibility = Visibility.Collapsed;

                    //加载动图用XamlAnimatedGif库,否则只能加载第一张图片
                    AnimationBehavior.SetSourceUri(MyImage, uri);

                    //Gif动图需要设置
                    if (uri.ToString().ToLower().EndsWith(".gif"))
                    {
                        // Only GIFs are forced to Uniform here. Other images keep their current
                        // stretch, for example one set earlier through Stretch.
                        MyImage.Stretch = System.Windows.Media.Stretch.Uniform;
                    }

                    //停止播放视频
                    this.MyVideo.Stop();

                    // Unhooking before clearing Source means a stopped video can no longer raise
                    // PlayComplete. Removing a handler that was never attached does nothing.
                    this.MyVideo.MediaEnded -= MyVideo_MediaEnded;
                    this.MyVideo.Source = null;

                }

                else if (value == ImageType.Video)
                {


                    MyVideo.Visibility = Visibility.Visible;
                    MyImage.Visibility = Visibility.Collapsed;


                    // The video takes the panel's size, so MyWidth and MyHeight should be set
                    // before ImgType. For example, MyWidth 300 gives the video 295, and this line
                    // then widens it to the panel's 300.
                    this.MyVideo.Width = MyDockPanel.Width;
                    this.MyVideo.Height = MyDockPanel.Height;


                    // Removing the handler before adding it keeps exactly one handler attached,
                    // even if Video is set several times, so PlayComplete fires once per end.
                    this.MyVideo.MediaEnded -= MyVideo_MediaEnded;
                    this.MyVideo.MediaEnded += MyVideo_MediaEnded;
                    //视频源
                    this.MyVideo.Source = new Uri(System.Windows.Forms.Application.StartupPath + SourceUrl, UriKind.RelativeOrAbsolute);


                    // Stretch is always Uniform and the sound is muted here. This overrides any
                    // earlier Stretch choice for the video.
                    this.MyVideo.Stretch = System.Windows.Media.Stretch.Uniform;
                    this.MyVideo.Volume = 0;
                    //播放视频
                    this.MyVideo.Play();

                    // Clears the picture, so the hidden image holds no source while the video
                    // plays.
                    AnimationBehavior.SetSourceUri(MyImage, null);
                    MyImage.Source = null;

                }
                else
                {
                    // Any other cast integer value is handled exactly like Image.
                    MyImage.Visibility = Visibility.Visible;
                    MyVideo.Visibility = Visibility.Collapsed;

                    //加载动图用XamlAnimatedGif库,否则只能加载第一张图片
                    AnimationBehavior.SetSourceUri(MyImage, uri);

                    //Gif动图需要设置
                    if (uri.ToString().ToLower().EndsWith(".gif"))
                    {
                        MyImage.Stretch = System.Windows.Media.Stretch.Uniform;
                    }

                    //停止播放视频
                    this.MyVideo.Stop();

                    this.MyVideo.MediaEnded -= MyVideo_MediaEnded;
                    this.MyVideo.Source = null;
                }
                // The value is stored last, so GetValue returns the old type while the elements
                // are being changed.
                this.SetValue(imgType, value);
            }
        }


        /// <summary>
        /// Loops the video: moves the position 1 ms forward, stops and plays again, keeps the
        /// volume at 0, and then raises PlayComplete for the run that just finished.
        /// </summary>
        private void MyVideo_MediaEnded(object sender, RoutedEventArgs e)
        {
            ((MediaElement)sender).Position = ((MediaElement)sender).Position.Add(TimeSpan.FromMilliseconds(1));
            (sender as MediaElement).Stop();
            (sender as MediaElement).Play();
            (sender as MediaElement).Volume = 0;
            this.RaiseEvent(new RoutedEventArgs(PlayCompleteEvent, this));
        }

        /// <summary>
        /// Path relative to the program folder; the default is empty. With an empty path, ImgType
        /// builds its URI from the folder alone.
        /// </summary>
        public static DependencyProperty sourceUrl =
          DependencyProperty.Register("SourceUrl", typeof(string), typeof(ImageVideo), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// 媒体地址
        /// </summary>
        public string SourceUrl
        {
            get { return (string)GetValue(sourceUrl); }
            set { SetValue(sourceUrl, value); }
        }


        /// <summary>
        /// Default is None. The setter below applies the same choice to both the video and the
        /// image.
        /// </summary>
        public static DependencyProperty stretch =
          DependencyProperty.Register("Stretch", typeof(StretchType), typeof(ImageVideo), new FrameworkPropertyMetadata(StretchType.None));

        /// <summary>
        /// 拉伸类型
        /// </summary>
        public StretchType Stretch
        {
            get { return (StretchType)GetValue(stretch); }
            set
            {

                // Each StretchType name matches a WPF Stretch member and is copied to both
                // elements. An undefined value falls back to None.
                if (value == StretchType.None)
                {
                    this.MyVideo.Stretch = System.Windows.Media.Stretch.None;
                    MyImage.Stretch = System.Windows.Media.Stretch.None;
                }
                else if (value == StretchType.Fill)
                {
                    this.MyVideo.Stretch = System.Windows.Media.Stretch.Fill;
                    MyImage.Stretch = System.Windows.Media.Stretch.Fill;
                }
                else if (value == StretchType.Uniform)
                {

                    this.MyVideo.Stretch = System.Windows.Media.Stretch.Uniform;
                    MyImage.Stretch = System.Windows.Media.Stretch.Uniform;
                }
                else if (value == StretchType.UniformToFill)
                {

                    this.MyVideo.Stretch = System.Windows.Media.Stretch.UniformToFill;
                    MyImage.Stretch = System.Windows.Media.Stretch.UniformToFill;
                }
                else
                {
                    this.MyVideo.Stretch = System.Windows.Media.Stretch.None;
                    MyImage.Stretch = System.Windows.Media.Stretch.None;
                }

                this.SetValue(stretch, value);
            }
        }


        /// <summary>
        /// A single integer radius, applied to all four corners of MyBorder.
        /// </summary>
        public static DependencyProperty cornerRadius =
          DependencyProperty.Register("CornerRadius", typeof(int), typeof(ImageVideo), new FrameworkPropertyMetadata(0));

        /// <summary>
        /// 圆角
        /// </summary>
        public int CornerRadius
        {
            get { return (int)GetValue(cornerRadius); }
            set
            {

                this.MyBorder.CornerRadius = new System.Windows.CornerRadius(value);
                this.SetValue(cornerRadius, value);
            }
        }


        public static DependencyProperty myWidth =
          DependencyProperty.Register("MyWidth", typeof(double), typeof(ImageVideo), new FrameworkPropertyMetadata(0.0));

        /// <summary>
        /// 宽
        /// </summary>
        public double MyWidth
        {
            get { return (double)GetValue(myWidth); }
            set
            {
                // The panel gets the full width and the two media elements 5 less. For example,
                // 300 gives a 300 panel with a 295 image and video.
                this.MyDockPanel.Width = value;
                this.MyImage.Width = value - 5;
                this.MyVideo.Width = value - 5;
                this.SetValue(myWidth, value);
            }
        }


        public static DependencyProperty myHeight =
          DependencyProperty.Register("MyHeight", typeof(double), typeof(ImageVideo), new FrameworkPropertyMetadata(0.0));

        /// <summary>
        /// 高
        /// </summary>
        public double MyHeight
        {
            get { return (double)GetValue(myHeight); }
            set
            {
                // Same split as MyWidth: a height of 200 gives a 200 panel with a 195 image and
                // video.
                this.MyDockPanel.Height = value;
                this.MyImage.Height = value - 5;
                this.MyVideo.Height = value - 5;
                this.SetValue(myHeight, value);
            }
        }


        /// <summary>
        /// Default is NONE, which hides the caption. The label text is fixed when this is set, so
        /// MyLanguage has to be set before it.
        /// </summary>
        public static DependencyProperty dataType =
          DependencyProperty.Register("DataType", typeof(ShowType), typeof(ImageVideo), new FrameworkPropertyMetadata(ShowType.NONE));

        /// <summary>
        /// 数据类型
        /// </summary>
        public ShowType DataType
        {
            get { return (ShowType)GetValue(dataType); }
            set
            {

                // NONE hides the value, its unit and the label together.
                if (value == ShowType.NONE)
                {
                    MainData.Visibility = Visibility.Collapsed;
                    MainDataUnit.Visibility = Visibility.Collapsed;
                    SecondData.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // In Chinese, the enum member's own name is the label. In English, each member
                    // maps to a fixed text. NONE is handled above, so every other member gets a
                    // text.
                    if (MyLanguage == AllLanguage.中文)
                    {
                        SecondData.Text = value.ToString();
                    }
                    else
                    {
                        if (value == ShowType.CPU温度)
                        {
                            SecondData.Text = "CPU Temperature";
                        }
                        else if(value == ShowType.CPU使用率)
                        {
                            SecondData.Text = "Load Condition";
                        }
                        else if (value == ShowType.CPU电压)
                        {
                            SecondData.Text = "CPU Voltage";
                        }
                        else if (value == ShowType.CPU功耗)
                        {
                            SecondData.Text = "Power Consumption";
                        }
                    }
                    MainData.Visibility = Visibility.Visible;
                    MainDataUnit.Visibility = Visibility.Visible;
                    SecondData.Visibility = Visibility.Visible;
                }
                this.SetValue(dataType, value);
            }
        }

        public static DependencyProperty dataValue =
          DependencyProperty.Register("DataValue", typeof(double), typeof(ImageVideo), new FrameworkPropertyMetadata(0.0));

        /// <summary>
        /// 数值
        /// </summary>
        public double DataValue
        {
            get { return (double)GetValue(dataValue); }
            set
            {
                // Dispatcher.Invoke runs the update on the control's UI thread and blocks the
                // caller until it finishes, so the setter can be called from a worker thread.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (DataType != ShowType.NONE)
                    {

                        // Only temperature readings are coloured; other types keep their current
                        // foreground.
                        if (DataType == ShowType.CPU温度)
                        {
                            // CPUWarnValue at 0 or below leaves the colour as it is.
                            if (CPUWarnValue > 0)
                            {
                                // Units other than the four listed leave the colour unchanged.
                                if (DataUnit == "°C" || DataUnit == "℃")
                                {
                                    if (value >= CPUWarnValue)
                                    {
                                        MainData.Foreground = new SolidColorBrush(Colors.Red);
                                    }
                                    else
                                    {
                                        MainData.Foreground = new SolidColorBrush(Colors.White);
                                    }
                                }
                                else if (DataUnit == "°F" || DataUnit == "℉")
                                {
                                    // The limit is in Celsius, so it is converted for Fahrenheit
                                    // readings. A limit of 80 gives 32 + 80 × 1.8 = 176, so 176 °F
                                    // turns red and 175.9 °F stays white.
                                    if (value >= (32 + CPUWarnValue * 1.8))
                                    {
                                        MainData.Foreground = new SolidColorBrush(Colors.Red);
                                    }
                                    else
                                    {
                                        MainData.Foreground = new SolidColorBrush(Colors.White);
                                    }
                                }

                            }

                        }

                        // Value and unit are shown only when DataType is not NONE, but the value
                        // is stored either way.
                        MainData.Content = value;
                        MainDataUnit.Content = DataUnit;

                    }


                    // Storing inside the dispatched action keeps the stored value in step with
                    // what is displayed.
                    this.SetValue(dataValue, value);
                }));

            }
        }


        /// <summary>
        /// Read only by the DataValue setter, so a new unit appears only with the next value.
        /// </summary>
        public static DependencyProperty dataUnit =
          DependencyProperty.Register("DataUnit", typeof(string), typeof(ImageVideo), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// 数值单位
        /// </summary>
        public string DataUnit
        {
            get { return (string)GetValue(dataUnit); }
            set
            {
                this.SetValue(dataUnit, value);
            }
        }



        /// <summary>
        /// Default is 中文. Only the DataType setter reads it, so a later change does not relabel the
        /// caption.
        /// </summary>
        public static DependencyProperty myLanguage =
          DependencyProperty.Register("MyLanguage", typeof(AllLanguage), typeof(ImageVideo), new FrameworkPropertyMetadata(AllLanguage.中文));

        public AllLanguage MyLanguage
        {
            get { return (AllLanguage)GetValue(myLanguage); }
            set
            {
                this.SetValue(myLanguage, value);
            }
        }

        public static DependencyProperty cpuWarnValue =
          DependencyProperty.Register("CPUWarnValue", typeof(double), typeof(ImageVideo), new FrameworkPropertyMetadata(0.0));

        /// <summary>
        /// Temperature limit in Celsius. The DataValue setter reads it, and 0 or below turns the
        /// warning colour off.
        /// </summary>
        public double CPUWarnValue
        {
            get { return (double)GetValue(cpuWarnValue); }
            set
            {
                this.SetValue(cpuWarnValue, value);
            }
        }


        public static DependencyProperty playModel =
          DependencyProperty.Register("PlayModel", typeof(PlayType), typeof(ImageVideo), new FrameworkPropertyMetadata(PlayType.NONE));

        /// <summary>
        /// 播放模式
        /// </summary>
        public PlayType PlayModel
        {
            get { return (PlayType)GetValue(playModel); }
            set
            {
                this.SetValue(playModel, value);
            }
        }






        /// <summary>
        /// 文件类型
        /// </summary>
        public enum ImageType
        {
            Image,//图片
            Video//视频
        }

        /// <summary>
        /// 拉伸类型
        /// </summary>
        public enum StretchType
        {
            /// <summary>
            /// Names match WPF Stretch members one to one; see the Stretch setter.
            /// </summary>
            Fill,
            None,
            Uniform,
            UniformToFill
        }

        /// <summary>
        /// 支持语言
        /// </summary>
        public enum AllLanguage
        {
            /// <summary>
            /// Any value other than 中文 makes DataType use English labels.
            /// </summary>
            中文,
            英文
        }

        /// <summary>
        /// 播放模式
        /// </summary>
        public enum PlayType
        {
            顺序播放,
            随机播放,
            默认模式,
            NONE
        }

        /// <summary>
        /// 数据类型
        /// </summary>
        public enum ShowType
        {
            /// <summary>
            /// In Chinese mode, these member names are shown directly as label text.
            /// </summary>
            CPU温度,
            CPU使用率,
            CPU电压,
            CPU功耗,
            NONE
        }
    }
}
