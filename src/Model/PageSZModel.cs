/*
 * Holds the bindable state for one page: two on/off flags, int indexes and matching display
 * strings for temperature unit, language and software update, a version string, a web address as
 * both text and Uri, QualityAssurance and Telphone strings, a QR image and a run of label texts.
 * Each property pairs a private backing field with a getter that returns it and a setter that
 * stores the value and then raises PropertyChanged through MvvmLight's ObservableObject, so a
 * bound view refreshes after each assignment. No property reads or updates another, so any code
 * that needs an index and its text to agree must set both.
 */
using GalaSoft.MvvmLight;
using System;
using System.Windows.Media;

namespace SoldeRo.Model
{
    public class PageSZModel:ObservableObject
    {
        /// <summary>
        /// By declaration order 摄氏度 has the underlying value 0 and 华氏度 has 1. Nothing in this class
        /// converts between this enum and TemperatureUnitIndex or TemperatureUnit.
        /// </summary>
        public enum TemperatureValue
        {
            摄氏度,
            华氏度
        }
        /// <summary>
        /// 简体中文 is 0 and 英文 is 1; the trailing comma after the last member is legal C# and adds no
        /// member.
        /// </summary>
        public enum LanguageValue
        {
            简体中文,
            英文,
        }
        /// <summary>
        /// 手动更新 is 0 and 自动更新 is 1. Casting an int index to this enum does no range check, so
        /// (SoftwareUpdateValue)2 gives an unnamed value instead of an error.
        /// </summary>
        public enum SoftwareUpdateValue
        {
            手动更新,
            自动更新
        }
       
        private bool _IsMinOrClose;
        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the new value equals
        /// the stored one, so bindings get a notification each time.
        /// </summary>
        public bool IsMinOrClose
        {
            get { return _IsMinOrClose; }
            // The lambda lets MvvmLight read the property name from the expression, so renaming
            // the property keeps the notification name in step; an expression tree is built on
            // each call.
            set { _IsMinOrClose = value; RaisePropertyChanged(() => IsMinOrClose); }
        }
        private bool _IsOpenStart;

        public bool IsOpenStart
        {
            get { return _IsOpenStart; }
            set { _IsOpenStart = value; RaisePropertyChanged(() => IsOpenStart); }
        }
        private int _TemperatureUnitIndex;

        /// <summary>
        /// Stored as a plain int with no range check, so a value outside the enum's two members is
        /// kept as given. Setting it does not update TemperatureUnit.
        /// </summary>
        public int TemperatureUnitIndex
        {
            get { return _TemperatureUnitIndex; }
            set { _TemperatureUnitIndex = value; RaisePropertyChanged(() => TemperatureUnitIndex); }
        }
        private string _TemperatureUnit;
        public string TemperatureUnit
        {
            get { return _TemperatureUnit; }
            set { _TemperatureUnit = value; RaisePropertyChanged(() => TemperatureUnit); }
        }
        private int _LanguageIndex;

        /// <summary>
        /// LanguageIndex and Language are separate fields; setting one raises only its own
        /// notification and leaves the other as it was.
        /// </summary>
        public int LanguageIndex
        {
            get { return _LanguageIndex; }
            set { _LanguageIndex = value; RaisePropertyChanged(() => LanguageIndex); }
        }
        private string _Language;

        public string Language
        {
            get { return _Language; }
            set { _Language = value; RaisePropertyChanged(() => Language); }
        }
        private string _SoftwareVersion;
        public string SoftwareVersion
        {
            get { return _SoftwareVersion; }
            set { _SoftwareVersion = value; RaisePropertyChanged(() => SoftwareVersion); }
        }
        private int _UpdateIndex;

        public int UpdateIndex
        {
            get { return _UpdateIndex; }
            set { _UpdateIndex = value; RaisePropertyChanged(() => UpdateIndex); }
        }
        private string _SoftwareUpdate;

        public string SoftwareUpdate
        {
            get { return _SoftwareUpdate; }
            set { _SoftwareUpdate = value; RaisePropertyChanged(() => SoftwareUpdate); }
        }
        private string _WebSiteUrl;
        /// <summary>
        /// WebSiteUrl and WebSiteUri are independent: setting the string neither builds nor updates
        /// the Uri, and setting the Uri leaves the string alone. Code that shows one and navigates
        /// with the other must assign both.
        /// </summary>
        public string WebSiteUrl
        {
            get { return _WebSiteUrl; }
            set { _WebSiteUrl = value; RaisePropertyChanged(() => WebSiteUrl); }
        }
        private Uri _WebSiteUri;
        public Uri WebSiteUri
        {
            get { return _WebSiteUri; }
            set { _WebSiteUri = value; RaisePropertyChanged(() => WebSiteUri); }
        }
        private string _QualityAssurance;

        public string QualityAssurance
        {
            get { return _QualityAssurance; }
            set { _QualityAssurance = value; RaisePropertyChanged(() => QualityAssurance); }
        }
        private string _Telphone;

        public string Telphone
        {
            get { return _Telphone; }
            set { _Telphone = value; RaisePropertyChanged(() => Telphone); }
        }
        private ImageSource _QrCode;

        public ImageSource QrCode
        {
            get { return _QrCode; }
            set { _QrCode = value; RaisePropertyChanged(() => QrCode); }
        }
        private string _Lb1;

        /// <summary>
        /// Lb1 through Lb18 are plain display strings with no defaults; until assigned they are
        /// null, which a bound text shows as empty.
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
        private string _Lb13;
        public string Lb13
        {
            get { return _Lb13; }
            set { _Lb13 = value; RaisePropertyChanged(() => Lb13); }
        }
        private string _Lb14;
        public string Lb14
        {
            get { return _Lb14; }
            set { _Lb14 = value; RaisePropertyChanged(() => Lb14); }
        }
        private string _Lb15;
        public string Lb15
        {
            get { return _Lb15; }
            set { _Lb15 = value; RaisePropertyChanged(() => Lb15); }
        }
        private string _Lb16;
        public string Lb16
        {
            get { return _Lb16; }
            set { _Lb16 = value; RaisePropertyChanged(() => Lb16); }
        }
        private string _Lb17;
        public string Lb17
        {
            get { return _Lb17; }
            set { _Lb17 = value; RaisePropertyChanged(() => Lb17); }
        }
        private string _Lb18;
        public string Lb18
        {
            get { return _Lb18; }
            set { _Lb18 = value; RaisePropertyChanged(() => Lb18); }
        }
        private string _Off;
        /// <summary>
        /// Off and Open are two more display strings, independent of the bool flags above; nothing
        /// here chooses between them based on IsMinOrClose or IsOpenStart.
        /// </summary>
        public string Off
        {
            get { return _Off; }
            set { _Off = value; RaisePropertyChanged(() => Off); }
        }
        private string _Open;
        public string Open
        {
            get { return _Open; }
            set { _Open = value; RaisePropertyChanged(() => Open); }
        }
    }
}
