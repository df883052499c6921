/*
 * Holds the bindable state for a page that deals with playback: PlayType and PlayMode text, paired
 * flags for the two play orders and the two mode choices, a mode file path, an opened file path, a
 * list of image paths, label texts, a second video path, the current CpuData object with a second
 * data string and a show flag, and four BitmapSource images. It derives from ShareData and calls
 * the RaisePropertyChanged it inherits, so each setter stores its value and notifies bound views
 * in one step. No property reads or changes another, so keeping the flags, strings and enums
 * consistent is left to the code that sets them.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace SoldeRo.Model
{
    public class PageXSModel:ShareData
    {
        /// <summary>
        /// 循环播放 is 0 and 随机播放 is 1 by declaration order. No property in this class is typed as
        /// PlayWay or PlayModeWay, so nothing here converts between these enums and the string or
        /// bool properties.
        /// </summary>
        public enum PlayWay
        {
            循环播放,
            随机播放
        }
        /// <summary>
        /// 默认模式 is 0 and 自定义模式 is 1; the trailing comma adds no member.
        /// </summary>
        public enum PlayModeWay
        {
            默认模式,
            自定义模式,
        }

        private bool _IsCloseOrShow;
        public bool IsCloseOrShow
        {
            get { return _IsCloseOrShow; }
            set { _IsCloseOrShow = value; RaisePropertyChanged(() => IsCloseOrShow); }
        }
        private string _PlayType;
        public string PlayType
        {
            get { return _PlayType; }
            set { _PlayType = value; RaisePropertyChanged(() => PlayType); }
        }
        private string _PlayMode;
        public string PlayMode
        {
            get { return _PlayMode; }
            set { _PlayMode = value; RaisePropertyChanged(() => PlayMode); }
        }
        private bool _RandomPlay;
        /// <summary>
        /// RandomPlay and LoopPlay are independent bools: setting one to true does not clear the
        /// other, so both or neither can be true unless the caller keeps them exclusive.
        /// </summary>
        public bool RandomPlay
        {
            get { return _RandomPlay; }
            set { _RandomPlay = value; RaisePropertyChanged(() => RandomPlay); }
        }
        private bool _LoopPlay;
        public bool LoopPlay
        { get { return _LoopPlay; } set { _LoopPlay = value; RaisePropertyChanged(() => LoopPlay); } }
        private bool _MoRen;
        /// <summary>
        /// MoRen and ZiDingYi follow the same pattern as the play flags, and this class does not
        /// make them exclusive either. The bool MoRen has no link to the MoRen1 to MoRen4 images
        /// beyond the shared name.
        /// </summary>
        public bool MoRen
        {
            get { return _MoRen; }
            set { _MoRen = value; RaisePropertyChanged(() => MoRen); }
        }
        private bool _ZiDingYi;
        public bool ZiDingYi
        { get { return _ZiDingYi; } set { _ZiDingYi = value; RaisePropertyChanged(() => ZiDingYi); } }
        private string _PlayModeFile;
        /// <summary>
        /// PlayModeFile and OpenFileUrl are separate path strings; setting either leaves the other
        /// and ImageList untouched, and neither is checked against the file system.
        /// </summary>
        public string PlayModeFile
        {
            get { return _PlayModeFile; }
            set { _PlayModeFile = value; RaisePropertyChanged(() => PlayModeFile); }
        }
        private string _OpenFileUrl;
        public string OpenFileUrl
        {
            get { return _OpenFileUrl; }
            set { _OpenFileUrl = value; RaisePropertyChanged(() => OpenFileUrl); }
        }
        private List<string> _ImageList;
        /// <summary>
        /// Only assigning a new list raises a change. Calling Add, Remove or Clear on the current
        /// List&lt;string&gt; raises nothing, because List&lt;T&gt; has no collection-change event,
        /// so a bound view sees those edits only after the property is reassigned.
        /// </summary>
        public List<string> ImageList
        {
            get { return _ImageList; }
            set { _ImageList = value; RaisePropertyChanged(() => ImageList); }
        }

        /// <summary>
        /// Lb1 to Lb12, Off, Open and Lb21 to Lb30 are plain display strings, null until set, and
        /// each setter announces only its own name.
        /// </summary>
        private string _Lb1;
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
        private string _Off;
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
        private string _Lb21;
        public string Lb21
        {
            get { return _Lb21; }
            set { _Lb21 = value; RaisePropertyChanged(() => Lb21); }
        }
        private string _Lb22;
        public string Lb22
        {
            get { return _Lb22; }
            set { _Lb22 = value; RaisePropertyChanged(() => Lb22); }
        }
        private string _Lb23;
        public string Lb23
        {
            get { return _Lb23; }
            set { _Lb23 = value; RaisePropertyChanged(() => Lb23); }
        }
        private string _Lb24;
        public string Lb24
        {
            get { return _Lb24; }
            set { _Lb24 = value; RaisePropertyChanged(() => Lb24); }
        }
        private string _Lb25;
        public string Lb25
        {
            get { return _Lb25; }
            set { _Lb25 = value; RaisePropertyChanged(() => Lb25); }
        }
        private string _Lb26;
        public string Lb26
        {
            get { return _Lb26; }
            set { _Lb26 = value; RaisePropertyChanged(() => Lb26); }
        }
        private string _Lb27;
        public string Lb27
        {
            get { return _Lb27; }
            set { _Lb27 = value; RaisePropertyChanged(() => Lb27); }
        }
        private string _Lb28;
        public string Lb28
        {
            get { return _Lb28; }
            set { _Lb28 = value; RaisePropertyChanged(() => Lb28); }
        }
        private string _Lb29;
        public string Lb29
        {
            get { return _Lb29; }
            set { _Lb29 = value; RaisePropertyChanged(() => Lb29); }
        }
        private string _Lb30;
        public string Lb30
        {
            get { return _Lb30; }
            set { _Lb30 = value; RaisePropertyChanged(() => Lb30); }
        }
        private string _SecondVideoUrl;
        /// <summary>
        /// Kept as a string with no check that it names an existing file or a valid URI.
        /// </summary>
        public string SecondVideoUrl
        {
            get { return _SecondVideoUrl; }
            set { _SecondVideoUrl = value; RaisePropertyChanged(() => SecondVideoUrl); }
        }

        /// <summary>
        /// Only replacing the whole CpuData object raises a change from this class; edits inside
        /// the current instance are not announced here.
        /// </summary>
        private CpuData _MainData;
        public CpuData MainData
        {
            get { return _MainData; }
            set { _MainData = value; RaisePropertyChanged(() => MainData); }
        }
        private string _SecondData;
        /// <summary>
        /// SecondData is stored separately from MainData, so replacing MainData does not refresh it
        /// and setting it leaves MainData unchanged.
        /// </summary>
        public string SecondData
        {
            get { return _SecondData; }
            set { _SecondData = value; RaisePropertyChanged(() => SecondData); }
        }

        private bool _IsShowData;

        /// <summary>
        /// IsShowData is only stored and announced; changing it neither clears nor reloads MainData
        /// or SecondData.
        /// </summary>
        public bool IsShowData
        {
            get { return _IsShowData; }
            set { _IsShowData = value; RaisePropertyChanged(() => IsShowData); }
        }

        private BitmapSource _MoRen1;
        /// <summary>
        /// MoRen1 to MoRen4 are four separate image properties rather than a list, so each is bound
        /// and replaced by name, and assigning null clears just that one.
        /// </summary>
        public BitmapSource MoRen1
        { get { return _MoRen1; } set { _MoRen1 = value; RaisePropertyChanged(() => MoRen1); } }
        private BitmapSource _MoRen2;
        public BitmapSource MoRen2
        { get { return _MoRen2; } set { _MoRen2 = value; RaisePropertyChanged(() => MoRen2); } }
        private BitmapSource _MoRen3;
        public BitmapSource MoRen3
        { get { return _MoRen3; } set { _MoRen3 = value; RaisePropertyChanged(() => MoRen3); } }
        private BitmapSource _MoRen4;
        public BitmapSource MoRen4
        { get { return _MoRen4; } set { _MoRen4 = value; RaisePropertyChanged(() => MoRen4); } }

    }
}
