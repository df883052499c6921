/*
 * Holds one named reading as text, with its value and unit, plus an integer TNumber. Each setter
 * stores the value and then raises PropertyChanged through MvvmLight's ObservableObject, so bound
 * views refresh. The event is raised even when the new value equals the old one.
 */
using GalaSoft.MvvmLight;

namespace SoldeRo.Model
{
    public class CpuData : ObservableObject
    {
        private string _DataName;
        private string _DataValue;
        private string _DataUnit;
        private int _TNumber;

        public int TNumber
        {
            get { return _TNumber; }
            set
            {
                _TNumber = value;
                RaisePropertyChanged(() => TNumber);
            }
        }

        public string DataName
        {
            get { return _DataName; }
            set
            {
                _DataName = value;
                RaisePropertyChanged(() => DataName);
            }
        }
        public string DataValue
        {
            get { return _DataValue; }
            set
            {
                _DataValue = value;
                RaisePropertyChanged(() => DataValue);
            }
        }
        public string DataUnit
        {
            get { return _DataUnit; }
            set
            {
                _DataUnit = value;
                RaisePropertyChanged(() => DataUnit);
            }
        }


    }
}
