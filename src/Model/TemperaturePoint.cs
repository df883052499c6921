/*
 * A bindable numbered value: Number and Value each raise PropertyChanged on every set, equal
 * values included.
 */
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

        private double _Value;
        public double Value
        {
            get => _Value;
            set
            {
                _Value = value;
                RaisePropertyChanged(() => Value);
            }
        }

        public TemperaturePoint(int number,double value)
        {
            // The constructor goes through the setters, so events fire, though no listener can be
            // attached yet.
            Number = number;
            Value = value;
        }
    }
}
