using GalaSoft.MvvmLight;

namespace SoldeRo.Model
{
    public class TemperaturePoint:ObservableObject
    {
        private int _Number;
        public int Number{
            get => _Number;
            set
            {
                _Number = value;
                RaisePropertyChanged(() => Number);
            }
        }

        private double _Voltage;
        public double Voltage
        {
            get => _Voltage;
            set
            {
                _Voltage = value;
                RaisePropertyChanged(() => Voltage);
            }
        }

        /// <summary>
        /// Assigns through the properties, so construction raises two change notifications. No
        /// handler can be attached yet, so nothing observes them.
        /// </summary>
        public TemperaturePoint(int number,double voltage)
        {
            Number = number;
            Voltage = voltage;
        }
    }
}
