using GalaSoft.MvvmLight;
using System;

namespace SoldeRo.Model
{
    /// <summary>
    /// Shared bindable state for views. Every setter raises PropertyChanged even when the new value
    /// equals the old one, so bound views refresh on each assignment. Only replacing a whole
    /// CpuDate, PlayFiles or PlayFile is reported here. Changes made inside an instance that is
    /// already held are not reported by this class.
    /// </summary>
    public class ShareData : ObservableObject
    {
        private CpuDate _CpuWenDu;
        public CpuDate CpuWenDu
        {
            get => _CpuWenDu;
            set
            {
                _CpuWenDu = value;
                // The lambda form resolves the property name at compile time, so renaming a
                // property keeps its notification name in step. The same holds for every setter
                // below.
                RaisePropertyChanged(() => CpuWenDu);
            }
        }

        private CpuDate _CpuHxWenDu;
        public CpuDate CpuHxWenDu
        {
            get => _CpuHxWenDu;
            set
            {
                _CpuHxWenDu = value;
                RaisePropertyChanged(() => CpuHxWenDu);
            }
        }

        private CpuDate _CpuFuZai;
        public CpuDate CpuFuZai
        {
            get => _CpuFuZai;
            set
            {
                _CpuFuZai = value;
                RaisePropertyChanged(() => CpuFuZai);
            }
        }

        private CpuDate _CpuPower;
        public CpuDate CpuPower
        {
            get => _CpuPower;
            set
            {
                _CpuPower = value;
                RaisePropertyChanged(() => CpuPower);
            }
        }

        private CpuDate _CpuFszs;
        public CpuDate CpuFszs
        {
            get => _CpuFszs;
            set
            {
                _CpuFszs = value;
                RaisePropertyChanged(() => CpuFszs);
            }
        }

        private CpuDate _Memory;
        public CpuDate Memory
        {
            get => _Memory;
            set
            {
                _Memory = value;
                RaisePropertyChanged(() => Memory);
            }
        }

        private CpuDate _CpuType;
        public CpuDate CpuType
        {
            get => _CpuType;
            set
            {
                _CpuType = value;
                RaisePropertyChanged(() => CpuType);
            }
        }

        private CpuDate _CpuSpeed;
        public CpuDate CpuSpeed
        {
            get => _CpuSpeed;
            set
            {
                _CpuSpeed = value;
                RaisePropertyChanged(() => CpuSpeed);
            }
        }

        private CpuDate _Voltage;
        public CpuDate Voltage
        {
            get => _Voltage;
            set
            {
                _Voltage = value;
                RaisePropertyChanged(() => Voltage);
            }
        }

        /// <summary>
        /// Assigning the same collection instance again still notifies, which forces bindings to
        /// re-read it.
        /// </summary>
        private PlayFiles _CurrentPlayFiles;
        public PlayFiles CurrentPlayFiles
        {
            get => _CurrentPlayFiles;
            set
            {
                _CurrentPlayFiles = value;
                RaisePropertyChanged(() => CurrentPlayFiles);
            }
        }

        private PlayFile _NewPlayFile;
        public PlayFile NewPlayFile
        {
            get => _NewPlayFile;
            set
            {
                _NewPlayFile = value;
                RaisePropertyChanged(() => NewPlayFile);
            }
        }

        private CpuDate _CpuSpe;
        public CpuDate CpuSpe
        {
            get => _CpuSpe;
            set
            {
                _CpuSpe = value;
                RaisePropertyChanged(() => CpuSpe);
            }
        }

        private CpuDate _CpuSbzs;
        public CpuDate CpuSbzs
        {
            get => _CpuSbzs;
            set
            {
                _CpuSbzs = value;
                RaisePropertyChanged(() => CpuSbzs);
            }
        }

        private CpuDate _CpuJxfs;
        public CpuDate CpuJxfs
        {
            get => _CpuJxfs;
            set
            {
                _CpuJxfs = value;
                RaisePropertyChanged(() => CpuJxfs);
            }
        }


        /// <summary>
        /// Holds a reference to one of the CpuDate values above or another instance. Listeners see
        /// only the swap of reference, not changes within it.
        /// </summary>
        private CpuDate _CurrentShowData;
        public CpuDate CurrentShowData
        {
            get => _CurrentShowData;
            set
            {
                _CurrentShowData = value;
                RaisePropertyChanged(() => CurrentShowData);
            }
        }

        private PlayFile _PreviewFile;
        public PlayFile PreviewFile
        {
            get => _PreviewFile;
            set
            {
                _PreviewFile = value;
                RaisePropertyChanged(() => PreviewFile);
            }
        }

        /// <summary>
        /// Starts as null until first set. Bindings that format this string must tolerate null.
        /// </summary>
        private string _SheBei;
        public string SheBei
        {
            get => _SheBei;
            set
            {
                _SheBei = value;
                RaisePropertyChanged(() => SheBei);
            }
        }

        /// <summary>
        /// Holds the enum's default (zero) member until the first assignment.
        /// </summary>
        private DeviceConnectStatus _ConnectStatus;
        public DeviceConnectStatus ConnectStatus
        {
            get => _ConnectStatus;
            set
            {
                _ConnectStatus = value;
                RaisePropertyChanged(() => ConnectStatus);
            }
        }
    }
}
