/*
 * Defines bindable playback items and two containers: PlayFile holds one item's order, type, file
 * path, BitmapSource and text, PlayFileList wraps a list of them, and PlayFiles pairs such a list
 * with a PlayModel string and a CurrentFile. PlayFile and PlayFiles each carry their own
 * string-only event args type and an internal event raised by a public OnImageEvenArgs method.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;

namespace SoldeRo.Model
{
    public class PlayFile : GalaSoft.MvvmLight.ObservableObject
    {
        public class ImageEvenArgs : EventArgs
        {
            public readonly string str;
            public ImageEvenArgs(string s)
            {
                str = s;
            }
        }
        internal event EventHandler<ImageEvenArgs> ImageClick;
        /// <summary>
        /// The null-conditional call reads the delegate once, so with no subscribers nothing runs
        /// and nothing throws. Only the same assembly can attach handlers, since the event is
        /// internal, but any caller can raise it.
        /// </summary>
        public virtual void OnImageEvenArgs(ImageEvenArgs str)
        {
            this.ImageClick?.Invoke(this, str);
        }

        private int _PlayOrder;//播放顺序
        /// <summary>
        /// PlayOrder is a plain int with no uniqueness or range check, and no list in this file is
        /// sorted by it.
        /// </summary>
        public int PlayOrder
        {
            get { return _PlayOrder; }
            set { _PlayOrder = value; RaisePropertyChanged(() => PlayOrder); }
        }
        private string _PlayType;//播放类型
        public string PlayType
        {
            get { return _PlayType; }
            set { _PlayType = value; RaisePropertyChanged(() => PlayType); }
        }
        private string _FileUrl;//文件路径
        public string FileUrl
        {
            get { return _FileUrl; }
            set { _FileUrl = value; RaisePropertyChanged(() => FileUrl); }
        }
        private BitmapSource _ImageUrl;//播放图片的路径
        public BitmapSource ImageUrl
        {
            get { return _ImageUrl; }
            set { _ImageUrl = value; RaisePropertyChanged(() => ImageUrl); }
        }

        private string _ImageText;//文字
        public string ImageText
        {
            get { return _ImageText; }
            set { _ImageText = value; RaisePropertyChanged(() => ImageText); }
        }
    }
    public class PlayFileList : GalaSoft.MvvmLight.ObservableObject
    {
        private List<PlayFile> _PlayList;//播放文件、图片等
        public List<PlayFile> PlayList
        {
            get { return _PlayList; }
            set { _PlayList = value; RaisePropertyChanged(() => PlayList); }
        }
    }
    public class PlayFiles : GalaSoft.MvvmLight.ObservableObject


    {
        /// <summary>
        /// A distinct type from PlayFile.ImageEvenArgs despite the same shape, so a handler typed
        /// for one event args class does not fit the other event.
        /// </summary>
        public class ImageEvenArgs : EventArgs
        {
            public readonly string str;
            public ImageEvenArgs(string s)
            {
                str = s;
            }
        }
        internal event EventHandler<ImageEvenArgs> MyImageClick;
        public virtual void OnImageEvenArgs(ImageEvenArgs str)
        {
            this.MyImageClick?.Invoke(this, str);
        }

        private List<PlayFile> _PlayFileList;
        public List<PlayFile> PlayFileList
        {
            get { return _PlayFileList; }
            set { _PlayFileList = value; RaisePropertyChanged(() => PlayFileList); }
        }

        private string _PlayModel;
        public string PlayModel
        {
            get { return _PlayModel; }
            set { _PlayModel = value; RaisePropertyChanged(() => PlayModel); }
        }

        private PlayFile _CurrentFile;
        /// <summary>
        /// CurrentFile is not checked against PlayFileList; it may be null or an item that is not
        /// in the list.
        /// </summary>
        public PlayFile CurrentFile
        {
            get {return _CurrentFile; }
            set { _CurrentFile = value; RaisePropertyChanged(()=>CurrentFile); }
        }
    }
}
