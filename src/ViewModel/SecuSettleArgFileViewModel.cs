/*
 * Drives the settlement-argument file list screen. On opening it loads a SecuFileModel for the
 * current menu and selects it, which cascades through SelectSubSysModel and CurrMarketFileModel
 * down to DataSource and its collection view. Add, modify and delete go through Edit and
 * SetFileModel, which send the change with action code 1, 2 or 3 via the selected subsystem model
 * on a worker thread. The local collection is patched only when that call reports no error.
 * IsActive serves as a busy flag around each server round trip, and the search command filters the
 * current view by FilePath.
 */
using PELVORIO.Framework.Core.Plugin;
using PELVORIO.Plugins.SecuSettleArg.Model;
using PELVORIO.Plugins.SettleDomain;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using PELVORIO.Plugins.SecuSettleArg.View;
using TORREBEX.WPF.Controls;
using TORREBEX.WPF.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace PELVORIO.Plugins.SecuSettleArg.ViewModel
{
    public class SecuSettleArgFileViewModel : UfcViewModel
    {
        /// <summary>
        /// Default collection view of the current DataSource; it is replaced on every market
        /// change, and the search filter is applied to it.
        /// </summary>
        private ICollectionView view;
        /// <summary>
        /// 是否绑定
        /// </summary>
        private bool isActive;
        /// <summary>
        ///  包含的类型记录
        /// </summary>
        private ObservableCollection<ISubSystemFileModel> subSystemModels;
        /// <summary>
        /// 选择的子系统
        /// </summary>
        private ISubSystemFileModel selectSubSysModel;
        /// <summary>
        /// 当前市场
        /// </summary>
        private ObservableCollection<MarketFileModel> marketFileModels;
        /// <summary>
        ///  数据源
        /// </summary>
        private ObservableCollection<FileModel> dataSource;
        /// <summary>
        ///  当前选择的市场
        /// </summary>
        private MarketFileModel currMarketFileModel;
        /// <summary>
        /// 当前选择的文件记录
        /// </summary>
        private FileModel currFileModel;
        /// <summary>
        ///  扩展字段
        /// </summary>
        private ObservableCollection<AppendColumn> appendColumns;

        public bool IsActive
        {
            get => isActive;
            set
            {
                isActive = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<ISubSystemFileModel> SubSystemModels
        {
            get => subSystemModels;
            set
            {
                subSystemModels = value;
                OnPropertyChanged();
            }
        }
        public ISubSystemFileModel SelectSubSysModel
        {
            get => selectSubSysModel;
            set
            {
                selectSubSysModel = value;
                OnPropertyChanged();
                // The value must not be null, because SelectSubSystemChanged reads its MarketFiles
                // directly; selecting a subsystem fills the markets, which then loads the grid.
                SelectSubSystemChanged(value);
            }
        }
        public ObservableCollection<MarketFileModel> MarketFileModels
        {
            get => marketFileModels;
            set
            {
                marketFileModels = value;
                OnPropertyChanged();
            }
        }
        public ObservableCollection<FileModel> DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                OnPropertyChanged();
            }
        }
        public MarketFileModel CurrMarketFileModel
        {
            get => currMarketFileModel;
            set
            {
                currMarketFileModel = value;
                OnPropertyChanged();
                // A null market leaves the previous DataSource and view in place.
                SelectMarketChanged(value);
            }
        }
        public FileModel CurrFileModel
        {
            get => currFileModel;
            set
            {
                currFileModel = value;
                OnPropertyChanged();
            }
        }
        public ObservableCollection<AppendColumn> AppendColumns
        {
            get => appendColumns;
            set
            {
                appendColumns = value;
                OnPropertyChanged();
            }
        }

        public ICommand OpenedCommand
        {
            get
            {
                return new RelayCommand(async () =>
                {
                    IsActive = true;
                    var menuId = MenuId;
                    SubSystemModels = new ObservableCollection<ISubSystemFileModel>();
                    // The result is checked only for an error, which shows a message, clears
                    // IsActive and stops loading before any subsystem is added.
                    var deployTask = SettleDomainContext.QuerySettBusinDeploy(menuId, ' ');
                    if (deployTask.IsError)
                    {
                        deployTask.ErrorInfo.MessageBox(MessageBoxEm.error, MessageBoxButton.OK);
                        IsActive = false;
                        return;
                    }
                    // On failure the helper has already shown the error and added nothing, so
                    // First() below is reached only after one model was added.
                    var isAdd = await SetSubSystemFileModel<SecuFileModel>();
                    if (!isAdd)
                    {
                        IsActive = false;
                        return;
                    }
                    SelectSubSysModel = SubSystemModels.First();
                    IsActive = false;
                });
            }
        }

        public ICommand AddCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Edit(null);
                });
            }
        }

        public ICommand ModifyCommand
        {
            get
            {
                return new RelayCommand<FileModel>((item) =>
                {
                    if (item != null)
                    {
                        Edit(item);
                    }
                });
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                return new RelayCommand<FileModel>((item) =>
                {
                    // The confirmation defaults to Yes. A delete is sent with action 3, the grid
                    // row as the new item and no old item.
                    if (item != null && HsMessageBox.Show(Application.Current.MainWindow, "是否删除？", "提示", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                    {
                        SetFileModel(item, null, 3);
                    }
                });
            }
        }

        public ICommand SearchCommand
        {
            get
            {
                return new RelayCommand<string>((arg) =>
                {
                    if (!string.IsNullOrWhiteSpace(arg))
                    {
                        if (view != null)
                            view.Filter = target =>
                            {
                                // string.Contains is ordinal and case-sensitive: "abc" matches
                                // "/data/abc.txt" but not "ABC.txt". Rows that are not FileModel
                                // are hidden, and blank or whitespace-only text clears the filter.
                                return target is FileModel i && i.FilePath.Contains(arg);
                            };
                    }
                    else
                    {
                        if (view != null)
                            view.Filter = null;
                    }
                });
            }
        }

        private void SelectSubSystemChanged(ISubSystemFileModel o)
        {
            // The first market, or null when the list is empty, is selected, which loads its files
            // into the grid.
            MarketFileModels = o.MarketFiles;
            CurrMarketFileModel = MarketFileModels.FirstOrDefault();
            AppendColumns = o.FieldColumns;
        }

        private void SelectMarketChanged(MarketFileModel o)
        {
            if (o != null)
            {
                DataSource = o.FileModels;
                // GetDefaultView returns the view shared by controls bound to this collection, and
                // resetting its filter means a search does not carry over to another market.
                view = CollectionViewSource.GetDefaultView(DataSource);
                if (view != null)
                    view.Filter = null;
            }
        }

        /// <summary>
        /// T is created with the current MenuId, and QueryData runs on a thread-pool thread. After
        /// the await, an error is shown and false is returned; otherwise the model is added to
        /// SubSystemModels.
        /// </summary>
        private async Task<bool> SetSubSystemFileModel<T>() where T : ISubSystemFileModel, new()
        {
            var model = new T() { MenuId = MenuId };
            var result = await Task.Run(() => model.QueryData());
            if (result.IsError)
            {
                result.ErrorInfo.MessageBox(MessageBoxEm.error, MessageBoxButton.OK);
                return false;
            }
            else
            {
                SubSystemModels.Add(model);
                return true;
            }
        }

        private void Edit(FileModel item)
        {
            // 1 means add (no item passed) and 2 means modify; SetFileModel also accepts 3 for
            // delete.
            var actionIn = item == null ? 1 : 2;
            // The dialog's option lists come from the current market and subsystem, so both must
            // be selected before Edit runs. Subsystem '5' also gets the taller 480 dialog instead
            // of 350.
            var vm = new SecuSettArgFileEditViewModel()
            {
                Kinds = CurrMarketFileModel.MarketInfos,
                SettBatchNos = SelectSubSysModel.SettBatchNos,
                IsSecu = SelectSubSysModel.SubSystemId == '5'
            };
            vm.Init(item);
            var editView = new SecuSettArgFileEditView() { DataContext = vm, Height = vm.IsSecu ? 480 : 350 };
            var result = editView.ShowDialog();
            if (result == true)
            {
                // This duplicate check runs on add only. An existing row with the same batch key
                // (0 when none is picked), file type and seat number blocks the add. For example,
                // batch 0, type X and seat "A1" already listed shows the message and returns
                // without a server call.
                if (actionIn == 1 && CurrMarketFileModel.FileModels.FirstOrDefault(i =>
                    i.BatchNo == (vm.BatchNo?.Key ?? 0) && i.FileType == vm.FileType.FileType &&
                    i.SeatNo.Equals(vm.SeatNo)) != null)
                {
                    "该记录已存在。".MessageBox(MessageBoxEm.info, MessageBoxButton.OK);
                    return;
                }
                // A missing batch becomes 0 and a missing time type becomes a space; FileType and
                // DealMode are read without null checks, so the dialog must have them chosen.
                var fileModel = new FileModel
                {
                    BatchNo = vm.BatchNo?.Key ?? 0,
                    FileType = vm.FileType.FileType,
                    SeatNo = vm.SeatNo,
                    FilePath = vm.FilePath,
                    Caption = vm.FileType.Caption,
                    DealMode = vm.DealMode.Key,
                    TimeType = vm.TimeType?.Key ?? ' '
                };

                SetFileModel(fileModel, item, actionIn);
            }
        }

        /// <summary>
        /// Being async void, callers do not wait for it. If no subsystem is selected, nothing is
        /// sent and IsActive is simply reset.
        /// </summary>
        private async void SetFileModel(FileModel newItem, FileModel oldItem, int ActionIn)
        {
            IsActive = true;
            if (SelectSubSysModel != null)
            {
                var data = await Task.Run(() => SelectSubSysModel.SetFileModel(newItem, ActionIn));
                if (data.IsError)
                {
                    data.ErrorInfo.MessageBox(MessageBoxEm.error, MessageBoxButton.OK);
                }
                else
                {
                    // Each action code updates the current market's list only after a successful
                    // server call.
                    if (ActionIn == 1)
                    {
                        CurrMarketFileModel.FileModels.Add(newItem);
                        "新增成功".MessageBox(MessageBoxEm.info, MessageBoxButton.OK);
                    }
                    else if (ActionIn == 2)
                    {
                        // A modify copies only FilePath, DealMode and TimeType onto the existing
                        // row; its batch, file type and seat number stay as they were locally.
                        oldItem.FilePath = newItem.FilePath;
                        oldItem.DealMode = newItem.DealMode;
                        oldItem.TimeType = newItem.TimeType;
                        "修改成功".MessageBox(MessageBoxEm.info, MessageBoxButton.OK);
                    }
                    else if (ActionIn == 3)
                    {
                        // For a delete, newItem is the grid row itself, so Remove takes that row
                        // out of the current market's list.
                        CurrMarketFileModel.FileModels.Remove(newItem);
                        "删除成功".MessageBox(MessageBoxEm.info, MessageBoxButton.OK);
                    }
                }
            }
            IsActive = false;
        }
    }
}
