/*
 * Backs the add/modify dialog for one settlement-argument file record. The constructor fills
 * DealModes and TimeTypes from SecuSettleArgContext, and the creator assigns Kinds and
 * SettBatchNos before calling Init. Init either marks the dialog as an add or copies a record into
 * the fields by matching its keys against those lists. Every property raises change notification
 * so the view stays bound. ConfirmCommand turns on validation and closes the dialog through
 * DialogResult only while HasErrors is false.
 */
using PELVORIO.Plugins.SettleDomain;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using TORREBEX.WPF.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace PELVORIO.Plugins.SecuSettleArg.ViewModel
{
    public class SecuSettArgFileEditViewModel : ViewModelBase
    {
        /// <summary>
        /// The list view sets this true only for subsystem id '5' and uses it to pick the dialog
        /// height.
        /// </summary>
        private bool isSecu;
        /// <summary>
        /// 是否开启校验
        /// </summary>
        private bool isStartValidation;

        /// <summary>
        /// Nothing in this class sets HasErrors, so ConfirmCommand acts on whatever value a binding
        /// has written to it.
        /// </summary>
        private bool hasErrors;

        /// <summary>
        /// Null leaves the dialog open; true is the value the list view treats as confirmation
        /// after ShowDialog returns.
        /// </summary>
        private bool? dialogResult;

        private KeyValue<int, string> batchNo;

        private string seatNo;

        private string filePath;

        private MarketInfo fileType;

        private KeyValue<char, string> dealMode;

        private KeyValue<char, string> timeType;

        private List<MarketInfo> kinds;

        private List<KeyValue<char, string>> dealModes;

        private List<KeyValue<char, string>> timeTypes;

        private IEnumerable<KeyValue<int, string>> settBatchNos;

        /// <summary>
        /// Only the two shared option lists are filled here; the lists that Init also matches
        /// against must be assigned by the creator before Init runs.
        /// </summary>
        public SecuSettArgFileEditViewModel()
        {
            DealModes = SecuSettleArgContext.FileDealModes;
            TimeTypes = SecuSettleArgContext.TimeTypes;
        }

        public bool IsAdd { get; private set; }
        public string Title { get; private set; }
        public bool IsSecu
        {
            get => isSecu;
            set
            {
                isSecu = value;
                OnPropertyChanged();
            }
        }
        public bool IsStartValidation
        {
            get => isStartValidation;
            set
            {
                isStartValidation = value;
                OnPropertyChanged();
            }
        }

        public bool HasErrors
        {
            get => hasErrors;
            set
            {
                hasErrors = value;
                OnPropertyChanged();
            }
        }
        public bool? DialogResult
        {
            get => dialogResult;
            set
            {
                dialogResult = value;
                OnPropertyChanged();
            }
        }

        public KeyValue<int, string> BatchNo
        {
            get => batchNo;
            set
            {
                batchNo = value;
                OnPropertyChanged();
            }
        }

        public string SeatNo
        {
            get => seatNo;
            set
            {
                seatNo = value;
                OnPropertyChanged();
            }
        }

        public string FilePath
        {
            get => filePath;
            set
            {
                filePath = value;
                OnPropertyChanged();
            }
        }

        public MarketInfo FileType
        {
            get => fileType;
            set
            {
                fileType = value;
                OnPropertyChanged();
            }
        }

        public KeyValue<char, string> DealMode
        {
            get => dealMode;
            set
            {
                dealMode = value;
                OnPropertyChanged();
            }
        }

        public KeyValue<char, string> TimeType
        {
            get => timeType;
            set
            {
                timeType = value;
                OnPropertyChanged();
            }
        }

        public List<MarketInfo> Kinds
        {
            get => kinds;
            set
            {
                kinds = value;
                OnPropertyChanged();
            }
        }
        public List<KeyValue<char, string>> DealModes
        {
            get => dealModes;
            set
            {
                dealModes = value;
                OnPropertyChanged();
            }
        }
        public List<KeyValue<char, string>> TimeTypes
        {
            get => timeTypes;
            set
            {
                timeTypes = value;
                OnPropertyChanged();
            }
        }

        public IEnumerable<KeyValue<int, string>> SettBatchNos
        {
            get => settBatchNos;
            set
            {
                settBatchNos = value;
                OnPropertyChanged();
            }
        }

        public ICommand ConfirmCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Validation is switched on at each confirm before HasErrors is tested; if
                    // errors remain, DialogResult is left unchanged and the dialog stays open.
                    IsStartValidation = true;
                    if (!HasErrors)
                    {
                        DialogResult = true;
                    }
                });
            }
        }

        /// <summary>
        /// A null record means add: only the title "新增" (add) and IsAdd are set, and all fields
        /// keep their defaults. Otherwise the text fields are copied and each selectable field is
        /// resolved to the entry in its list with the same key. If a list is null or has no
        /// matching key, that field becomes null. For example, a record with BatchNo 2 selects the
        /// SettBatchNos entry whose Key is 2.
        /// </summary>
        public void Init(Model.FileModel fileModel)
        {
            if (fileModel == null)
            {
                Title = "新增";
                IsAdd = true;
                return;
            }
            IsAdd = false;
            Title = "修改";
            SeatNo = fileModel.SeatNo;
            FilePath = fileModel.FilePath;

            FileType = Kinds?.FirstOrDefault(i => i.FileType.Equals(fileModel.FileType));
            DealMode = DealModes?.FirstOrDefault(i => i.Key == fileModel.DealMode);
            TimeType = TimeTypes?.FirstOrDefault(i => i.Key == fileModel.TimeType);
            BatchNo = SettBatchNos?.FirstOrDefault(i => i.Key == fileModel.BatchNo);
        }
    }
}
