/*
 * Holds the bindable state for a page that shows readings: the current CpuData object with a
 * second data string and a show flag, twelve label strings, a temperature unit string, and three
 * groups of four text values (TbWT, TbCT and TbLT). It derives from ShareData, and each setter
 * stores its value and then calls the inherited RaisePropertyChanged with a lambda naming the
 * property, so a bound view updates after each assignment. Readings are held as strings, and this
 * class does no parsing, unit conversion or formatting of them.
 */
using GalaSoft.MvvmLight;

namespace SoldeRo.Model
{
    public class PageYJModel:ShareData
    {
        /// <summary>
        /// Only replacing the CpuData object raises a change here; edits inside it are not
        /// announced by this class.
        /// </summary>
        private CpuData _MainData;
        public CpuData MainData
        {
            get { return _MainData; }
            set { _MainData = value; RaisePropertyChanged(() => MainData); }
        }
        private string _SecondData;
        /// <summary>
        /// SecondData is independent of MainData; replacing the CpuData object does not change or
        /// re-announce this string.
        /// </summary>
        public string SecondData
        {
            get { return _SecondData; }
            set { _SecondData = value; RaisePropertyChanged(() => SecondData); }
        }

        private bool _IsShowData;

        /// <summary>
        /// IsShowData is only stored and announced; it does not clear or reload the data properties
        /// above.
        /// </summary>
        public bool IsShowData
        {
            get { return _IsShowData; }
            set { _IsShowData = value; RaisePropertyChanged(() => IsShowData); }
        }

        private string _Lb1;
        /// <summary>
        /// Lb1 to Lb12 are display strings with no defaults, so each stays null, and shows as empty
        /// in a bound text, until assigned.
        /// </summary>
        public string Lb1
        {
            get { return _Lb1; }
            set { _Lb1 = value; RaisePropertyChanged(() => Lb1); }
        }
        private string _Lb2;
        public string Lb2
        {
            get { return _Lb2; }
            set { _Lb2 = value; RaisePropertyChanged(() => Lb2); }
        }
        private string _Lb3;
        public string Lb3
        {
            get { return _Lb3; }
            set { _Lb3 = value; RaisePropertyChanged(() => Lb3); }
        }
        private string _Lb4;
        public string Lb4
        {
            get { return _Lb4; }
            set { _Lb4 = value; RaisePropertyChanged(() => Lb4); }
        }
        private string _Lb5;
        public string Lb5
        {
            get { return _Lb5; }
            set { _Lb5 = value; RaisePropertyChanged(() => Lb5); }
        }
        private string _Lb6;
        public string Lb6
        {
            get { return _Lb6; }
            set { _Lb6 = value; RaisePropertyChanged(() => Lb6); }
        }
        private string _Lb7;
        public string Lb7
        {
            get { return _Lb7; }
            set { _Lb7 = value; RaisePropertyChanged(() => Lb7); }
        }
        private string _Lb8;
        public string Lb8
        {
            get { return _Lb8; }
            set { _Lb8 = value; RaisePropertyChanged(() => Lb8); }
        }
        private string _Lb9;
        public string Lb9
        {
            get { return _Lb9; }
            set { _Lb9 = value; RaisePropertyChanged(() => Lb9); }
        }
        private string _Lb10;
        public string Lb10
        {
            get { return _Lb10; }
            set { _Lb10 = value; RaisePropertyChanged(() => Lb10); }
        }
        private string _Lb11;
        public string Lb11
        {
            get { return _Lb11; }
            set { _Lb11 = value; RaisePropertyChanged(() => Lb11); }
        }
        private string _Lb12;
        public string Lb12
        {
            get { return _Lb12; }
            set { _Lb12 = value; RaisePropertyChanged(() => Lb12); }
        }

        private string _TemperatureUnit;
        /// <summary>
        /// TemperatureUnit has no link to the TbWT, TbCT or TbLT values. Changing it raises only
        /// its own notification, so text already in those twelve fields keeps whatever unit it was
        /// written with until each is reassigned.
        /// </summary>
        public string TemperatureUnit
        {
            get { return _TemperatureUnit; }
            set { _TemperatureUnit = value; RaisePropertyChanged(() => TemperatureUnit); }
        }

        //水温
        private string _TbWT1;
        /// <summary>
        /// TbWT1 to TbWT4 are four separate properties rather than a collection, so updating all
        /// four raises four notifications, one per name.
        /// </summary>
        public string TbWT1
        {
            get { return _TbWT1; }
            set { _TbWT1 = value; RaisePropertyChanged(() => TbWT1); }
        }
        private string _TbWT2;
        public string TbWT2
        {
            get { return _TbWT2; }
            set { _TbWT2 = value; RaisePropertyChanged(() => TbWT2); }
        }
        private string _TbWT3;
        public string TbWT3
        {
            get { return _TbWT3; }
            set { _TbWT3 = value; RaisePropertyChanged(() => TbWT3); }
        }
        private string _TbWT4;
        public string TbWT4
        {
            get { return _TbWT4; }
            set { _TbWT4 = value; RaisePropertyChanged(() => TbWT4); }
        }
       //CPU
        private string _TbCT1;
        /// <summary>
        /// TbCT1 to TbCT4 follow the same shape; any string is accepted as given, including null or
        /// empty.
        /// </summary>
        public string TbCT1
        {
            get { return _TbCT1; }
            set { _TbCT1 = value; RaisePropertyChanged(() => TbCT1); }
        }
        private string _TbCT2;
        public string TbCT2
        {
            get { return _TbCT2; }
            set { _TbCT2 = value; RaisePropertyChanged(() => TbCT2); }
        }
        private string _TbCT3;
        public string TbCT3
        {
            get { return _TbCT3; }
            set { _TbCT3 = value; RaisePropertyChanged(() => TbCT3); }
        }
        private string _TbCT4;
        public string TbCT4
        {
            get { return _TbCT4; }
            set { _TbCT4 = value; RaisePropertyChanged(() => TbCT4); }
        }
        //系统
        private string _TbLT1;
        /// <summary>
        /// TbLT1 to TbLT4 complete the third group of four, with the same independent
        /// store-and-notify setters.
        /// </summary>
        public string TbLT1
        {
            get { return _TbLT1; }
            set { _TbLT1 = value; RaisePropertyChanged(() => TbLT1); }
        }
        private string _TbLT2;
        public string TbLT2
        {
            get { return _TbLT2; }
            set { _TbLT2 = value; RaisePropertyChanged(() => TbLT2); }
        }
        private string _TbLT3;
        public string TbLT3
        {
            get { return _TbLT3; }
            set { _TbLT3 = value; RaisePropertyChanged(() => TbLT3); }
        }
        private string _TbLT4;
        public string TbLT4
        {
            get { return _TbLT4; }
            set { _TbLT4 = value; RaisePropertyChanged(() => TbLT4); }
        }

    }
}
