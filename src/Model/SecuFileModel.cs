/*
 * Implements the securities subsystem for the shared file configuration screen: it reports its id
 * '5', its display name, all-market function 300910 and batch props "0". GetFileInfo runs the file
 * query synchronously and wraps the reply in a task result. DealFileInfo then turns each returned
 * row into a FileModel under the matching market, through MarketInfos and MarketFiles, both of
 * which must already be filled. SetArgFile sends one entry back with a caller-chosen action code,
 * and SetColumns describes the grid whose bindings match FileModel's property names.
 */
using PELVORIO.Plugins.SecuSettleArg;
using PELVORIO.Plugins.SecuSettleArg.Converts;
using PELVORIO.Plugins.SecuSettleArg.Sdk.Model;
using PELVORIO.Plugins.SecuSettleArg.Sdk.Request;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using PELVORIO.Wpf.Core.Threading;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PELVORIO.Plugins.SecuSettleArg.Model
{
    public class SecuFileModel : SubSystemFileModel
    {
        public override char SubSystemId
        {
            get
            {
                return '5';
            }
        }

        public override string SubSystemName
        {
            get
            {
                return "证券";
            }
        }

        public override int AllMarketFunctionId
        {
            get { return 300910; }
        }

        public override string BatchBusinessProps
        {
            get
            {
                return "0";
            }
        }

        protected override bool SetArgFile(FileModel item, int ActionIn, out string errorMsg)
        {
            // Starts false, so if the callback never runs the call reports failure with an empty
            // message.
            bool result = false;
            string msg = "";
            // ExecuteSync runs the callback before returning, which is why result and msg can be
            // read right after this call.
            SecuSettleArgContext.CommandManager.SecuArgFileSetCommand.ExecuteSync(new SecuArgFileSetRequest()
            {
                SeatNo = item.SeatNo,
                FileType = item.FileType,
                FilePath = item.FilePath,
                DealMode = item.DealMode,
                BatchNo = item.BatchNo,
                TimeType = item.TimeType,               
                ActionIn = ActionIn,
                MenuId=MenuId,
            }, res =>
            {
                result = !res.IsError;
                if (res.IsError)
                {
                    // The message and the error path are joined with no separator.
                    msg = res.ErrorMessage + res.ErrorPath;
                }
            });
            errorMsg = msg;
            return result; 
        }

        protected override ITaskResult GetFileInfo()
        {
            // On error Result is left unset and only IsError and ErrorInfo carry information.
            ITaskResult<List<SecuArgFileInfo>> taskResult = new TaskResult<List<SecuArgFileInfo>>();
            SecuSettleArgContext.CommandManager.SecuArgFileInfoCommand.ExecuteSync(new SecuArgFileInfoRequest()
            {                
                MenuId = MenuId,
            }, res =>
            {
                taskResult.IsError = res.IsError;
                if (!res.IsError)
                {
                    taskResult.Result = res.Result;
                }
                else
                {
                    taskResult.ErrorInfo = res.ErrorMessage + res.ErrorPath;
                }
            });
            return taskResult;
        }

        protected override void DealFileInfo(ITaskResult result)
        {
            // A result of any other type is ignored, so nothing is added.
            if (result is ITaskResult<List<SecuArgFileInfo>> fileInfoResult)
            {
                fileInfoResult.Result.ForEach(i =>
                {
                    // The first MarketInfo with the same FileType wins; a row whose type has no
                    // MarketInfo is dropped.
                    var marketInfo = MarketInfos?.FirstOrDefault(m => m.FileType.Equals(i.FileType));
                    if (marketInfo != null)
                    {
                        // The market's FileSource links the market info to its group, so a row
                        // whose source has no MarketFile is also dropped.
                        var marketFile = MarketFiles?.FirstOrDefault(o => o.FileSource == marketInfo.FileSource);
                        if (marketFile != null)
                        {
                            // Caption comes from the market info rather than the reply, because
                            // the reply parser never fills a caption.
                            FileModel fileModel = new FileModel()
                            {
                                FileType = i.FileType,
                                FilePath = i.FilePath,
                                SeatNo = i.SeatNo,
                                Caption = marketInfo.Caption,
                                DealMode = char.IsWhiteSpace(i.DealMode) ? '1' : i.DealMode,
                                BatchNo = i.SettBatchNo,
                                TimeType = char.IsWhiteSpace(i.TimeType) ? '0' : i.TimeType
                            };
                            // Rows are appended without clearing FileModels first, so calling this
                            // twice adds duplicate entries.
                            marketFile.FileModels?.Add(fileModel);
                        }
                    }
                });
            }
        }

        protected override void SetColumns(ObservableCollection<AppendColumn> columns)
        {
            // The batch column is the only one given no width or unit, so its size is left to
            // AppendColumn's defaults.
            AppendColumn appendColumn = new AppendColumn()
            {
                Header="批次编号",
                Ordinal=1,
                BindingField = "BatchNo"                
            };
            columns.Add(appendColumn);            
            appendColumn = new AppendColumn()
            {
                Header = "文件类别",
                Ordinal = 2,
                BindingField = "FileType",
                Width = 0.1,
                WidthUnitType = WidthUnitType.Star
            };
            columns.Add(appendColumn);
            appendColumn = new AppendColumn()
            {
                Header = "席位标识",
                Ordinal = 3,
                BindingField = "SeatNo",
                Width = 0.1,
                WidthUnitType = WidthUnitType.Star
            };
            columns.Add(appendColumn);
            // The star widths are proportional: at 0.4, the path column gets four times the width
            // of a 0.1 column such as the file category.
            appendColumn = new AppendColumn()
            {
                Header = "文件路径",
                Ordinal = 4,
                BindingField = "FilePath",
                Width = 0.4,
                WidthUnitType = WidthUnitType.Star
            };
            columns.Add(appendColumn);
            appendColumn = new AppendColumn()
            {
                Header = "说明",
                Ordinal = 5,
                BindingField = "Caption",
                Width = 0.2,
                WidthUnitType = WidthUnitType.Star
            };
            columns.Add(appendColumn);
            appendColumn = new AppendColumn()
            {
                Header = "处理模式",
                Ordinal = 6,
                BindingField = "DealMode",
                Converter=new FileDealModelConverter(),
                Width = 0.1,
                WidthUnitType = WidthUnitType.Star
            };
            columns.Add(appendColumn);
            appendColumn = new AppendColumn()
            {
                Header = "时间类型",
                Ordinal = 7,
                BindingField = "TimeType",
                Converter = new TimeTypeConverter(),
                Width = 0.1,
                WidthUnitType = WidthUnitType.Star
            };
            columns.Add(appendColumn);
            // This column binds no field and renders with the cell template looked up by key, for
            // the row actions.
            appendColumn = new AppendColumn()
            {
                Header = "操作",
                Ordinal = 8,
                Width = 0.1,
                WidthUnitType = WidthUnitType.Star,
                CellTempKey = "OptionCellTemplate",
            };
            columns.Add(appendColumn);

        }
    }
}
