/*
 * Gives the device connection texts in one of two languages, chosen by StatusKey: 0 gives Chinese
 * texts and 1 gives English. Setting StatusKey raises change notices for both texts, so bound
 * labels read them again. Each getter overwrites its backing field from the key, so a text given
 * to a setter is returned only while the key is neither 0 nor 1.
 */
using GalaSoft.MvvmLight;

namespace SoldeRo.Model
{
    public class DeviceConnectStatus : ObservableObject
    {
        private int _StatusKey;

        public int StatusKey
        {
            get { return _StatusKey; }
            set
            {
                _StatusKey = value;
                // The texts follow the key, so bindings on them are told too.
                RaisePropertyChanged(() => StatusKey);
                RaisePropertyChanged(() => StatusConnect);
                RaisePropertyChanged(() => StatusNoConnect);
            }
        }

        private string _StatusNoConnect;
        public string StatusNoConnect
        {
            get 
            {
                // With any other key, the getter returns whatever was last stored, which is null
                // if nothing was ever set.
                if (StatusKey == 0)
                {
                    _StatusNoConnect = "设备未连接";
                }
                else if (StatusKey == 1)
                {
                    _StatusNoConnect = "Not Connected";
                }
                return _StatusNoConnect; 
            }
            set
            {
                _StatusNoConnect = value;
                RaisePropertyChanged(() => StatusNoConnect);
            }
        }
        private string _StatusConnect;
        public string StatusConnect
        {
            get
            {
                if (StatusKey == 0)
                {
                    _StatusConnect = "设备已连接";
                }
                else if(StatusKey == 1)
                {
                    _StatusConnect = "Connected";
                }
                return _StatusConnect;
            }
            set
            {
                _StatusConnect = value;
                RaisePropertyChanged(() => StatusConnect);
            }
        }



    }
}
