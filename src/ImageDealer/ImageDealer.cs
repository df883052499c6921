using System.Windows;

namespace SoldeRo.ImageDealer
{
    /// <summary>
    /// The crop control PageTZ uses: ImageDealerUnsafe, whose cuts are raised as the routed
    /// OnCutImaging event with the CutImgInfo as OriginalSource.
    /// </summary>
    public class ImageDealer : ImageDealerUnsafe
    {
        public static readonly RoutedEvent OnCutImagingEvent =
            EventManager.RegisterRoutedEvent("OnCutImaging", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ImageDealer));

        public ImageDealer()
        {
            OnCutImage = cutImgInfo => RaiseEvent(new RoutedEventArgs(OnCutImagingEvent, cutImgInfo));
        }

        public event RoutedEventHandler OnCutImaging
        {
            add { AddHandler(OnCutImagingEvent, value); }
            remove { RemoveHandler(OnCutImagingEvent, value); }
        }
    }
}
