/*
 * Keeps one shared set of bindable values for views: a group of CpuData readings, the current
 * PlayFiles, two PlayFile entries, a device string and a connection status. Each property pairs a
 * private backing field with a setter that stores the value and then raises PropertyChanged
 * through MvvmLight's ObservableObject. The property is named by a lambda, so a rename stays
 * checked by the compiler.
 */
using GalaSoft.MvvmLight;
using System;

namespace SoldeRo.Model
{
    /// <summary>
    /// Shared bindable state for views. Every setter raises PropertyChanged even when the new value
    /// equals the old one, so bound views refresh on each assignment. Only replacing a whole
    /// CpuData, PlayFiles or PlayFile is reported here. Changes made inside an instance that is
    /// already held are not reported by this class.
    /// </summary>
    public class ShareData : ObservableObject
    {
        private CpuData _CpuWenDu;
        public CpuData CpuWenDu
        {
            get => _CpuWenDu;
            set
            {
                // The field is written before the event, so a handler that reads CpuWenDu back
                // sees the new value. The setter checks nothing, so null is stored and announced
                // like any other value.
                _CpuWenDu = value;
                RaisePropertyChanged(() => CpuWenDu);
            }
        }

        private CpuData _CpuHxWenDu;
        public CpuData CpuHxWenDu
        {
            get => _CpuHxWenDu;
            set
            {
                // Each CpuData property here repeats this pattern with its own field and name.
                // Setting one never raises another's name.
                _CpuHxWenDu = value;
                RaisePropertyChanged(() => CpuHxWenDu);
            }
        }

        private CpuData _CpuFuZai;
        public CpuData CpuFuZai
        {
            get => _CpuFuZai;
            set
            {
                _CpuFuZai = value;
                RaisePropertyChanged(() => CpuFuZai);
            }
        }

        private CpuData _CpuPower;
        public CpuData CpuPower
        {
            get => _CpuPower;
            set
            {
                _CpuPower = value;
                RaisePropertyChanged(() => CpuPower);
            }
        }

        private CpuData _CpuFszs;
        public CpuData CpuFszs
        {
            get => _CpuFszs;
            set
            {
                _CpuFszs = value;
                RaisePropertyChanged(() => CpuFszs);
            }
        }

        private CpuData _Memory;
        public CpuData Memory
        {
            get => _Memory;
            set
            {
                _Memory = value;
                RaisePropertyChanged(() => Memory);
            }
        }

        private CpuData _CpuType;
        public CpuData CpuType
        {
            get => _CpuType;
            set
            {
                _CpuType = value;
                RaisePropertyChanged(() => CpuType);
            }
        }

        private CpuData _CpuSpeed;
        public CpuData CpuSpeed
        {
            get => _CpuSpeed;
            set
            {
                _CpuSpeed = value;
                RaisePropertyChanged(() => CpuSpeed);
            }
        }

        private CpuData _Voltage;
        public CpuData Voltage
        {
            get => _Voltage;
            set
            {
                _Voltage = value;
                RaisePropertyChanged(() => Voltage);
            }
        }

        private PlayFiles _CurrentPlayFiles;
        public PlayFiles CurrentPlayFiles
        {
            get => _CurrentPlayFiles;
            set
            {
                // Setting CurrentPlayFiles does not touch NewPlayFile or PreviewFile. A view
                // showing a file from the old list keeps that reference until those are set too.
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
                // NewPlayFile and PreviewFile are independent fields. Setting either raises only
                // its own name, even when both hold the same PlayFile.
                _NewPlayFile = value;
                RaisePropertyChanged(() => NewPlayFile);
            }
        }

        private CpuData _CpuSpe;
        public CpuData CpuSpe
        {
            get => _CpuSpe;
            set
            {
                _CpuSpe = value;
                RaisePropertyChanged(() => CpuSpe);
            }
        }

        private CpuData _CpuSbzs;
        public CpuData CpuSbzs
        {
            get => _CpuSbzs;
            set
            {
                _CpuSbzs = value;
                RaisePropertyChanged(() => CpuSbzs);
            }
        }

        private CpuData _CpuJxfs;
        public CpuData CpuJxfs
        {
            get => _CpuJxfs;
            set
            {
                _CpuJxfs = value;
                RaisePropertyChanged(() => CpuJxfs);
            }
        }


        /// <summary>
        /// Holds a reference to one of the CpuData values above or another instance. Listeners see
        /// only the swap of reference, not changes within it.
        /// </summary>
        private CpuData _CurrentShowData;
        public CpuData CurrentShowData
        {
            get => _CurrentShowData;
            set
            {
                // Pointing this at, say, CpuFuZai raises only CurrentShowData. A later assignment
                // to CpuFuZai raises CpuFuZai alone, so CurrentShowData keeps the old instance.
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

        private string _SheBei;
        public string SheBei
        {
            get => _SheBei;
            set
            {
                // Plain string, and an empty string or null is stored as given.
                _SheBei = value;
                RaisePropertyChanged(() => SheBei);
            }
        }

        private DeviceConnectStatus _ConnectStatus;
        public DeviceConnectStatus ConnectStatus
        {
            get => _ConnectStatus;
            set
            {
                // Only an assignment here raises this name. Nothing in this class changes the
                // status by itself.
                _ConnectStatus = value;
                RaisePropertyChanged(() => ConnectStatus);
            }
        }
    }
}
