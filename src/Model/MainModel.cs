/*
 * Adds three bindable caption strings to the ShareData base class. MainViewModel writes Chinese or
 * English texts into them. Each setter stores the value and raises PropertyChanged, so bound menu
 * labels update when the language is switched.
 */
using GalaSoft.MvvmLight;

namespace SoldeRo.Model
{
    public class MainModel : ShareData
    {


        private string _YingJian;
        public string YingJian
        {
            get { return _YingJian; }
            set
            {
                _YingJian = value;
                RaisePropertyChanged(() => YingJian);
            }
        }


        private string _XianShi;
        public string XianShi
        {
            get { return _XianShi; }
            set
            {
                _XianShi = value;
                RaisePropertyChanged(() => XianShi);
            }
        }


        private string _SheZhi;
        public string SheZhi
        {
            get { return _SheZhi; }
            set
            {
                _SheZhi = value;
                RaisePropertyChanged(() => SheZhi);
            }
        }

    }
}
