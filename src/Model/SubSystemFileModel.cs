/*
 * This is a base class for one settlement subsystem's file settings. QueryData runs a batch query,
 * a market query and a subclass-supplied file query in parallel, then fills the batch list and the
 * per-source market groups, and passes the file result to the subclass. SetFileModel wraps the
 * subclass's save or update logic in a task result. MenuId must be set before QueryData, because
 * every request carries it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using PELVORIO.Plugins.SettleDomain;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Request;

namespace PELVORIO.Plugins.SecuSettleArg.Model
{
    public interface ISubSystemFileModel
    {
        char SubSystemId { get; }

        string SubSystemName { get; }

        /// <summary>
        /// 菜单ID
        /// </summary>
        int MenuId { get; set; }

        ITaskResult SetFileModel(FileModel Item, int ActionIn);

        ITaskResult QueryData();

        ObservableCollection<MarketFileModel> MarketFiles { get; }

        List<MarketInfo> MarketInfos { get; }

        ObservableCollection<KeyValue<int, string>> SettBatchNos { get; }

        ObservableCollection<AppendColumn> FieldColumns { get; }
    }

    /// <summary>
    /// Subclasses supply the identity, the function id for the market query, the column setup and
    /// the file query, processing and saving steps.
    /// </summary>
    public abstract class SubSystemFileModel : ISubSystemFileModel
    {
        public abstract char SubSystemId { get; }

        public abstract string SubSystemName { get; }

        public int MenuId { get; set; }

        /// <summary>
        /// QueryData fills this with one entry per FileSource and adds to it without clearing it.
        /// </summary>
        public ObservableCollection<MarketFileModel> MarketFiles { get; private set; }

        /// <summary>
        /// Stays null until a market query succeeds.
        /// </summary>
        public List<MarketInfo> MarketInfos { get; private set; }

        public ObservableCollection<AppendColumn> FieldColumns { get; }

        public abstract int AllMarketFunctionId { get; }

        public abstract string BatchBusinessProps { get; }

        /// <summary>
        /// Always starts with a batch 0 entry; QueryData appends the configured batches after it.
        /// </summary>
        public ObservableCollection<KeyValue<int, string>> SettBatchNos { get; }

        protected abstract bool SetArgFile(FileModel item, int ActionIn, out string errorMsg);

        protected abstract ITaskResult GetFileInfo();

        protected abstract void DealFileInfo(ITaskResult result);

        protected abstract void SetColumns(ObservableCollection<AppendColumn> columns);

        public SubSystemFileModel()
        {
            MarketFiles = new ObservableCollection<MarketFileModel>();
            SettBatchNos = new ObservableCollection<KeyValue<int,string>>{new KeyValue<int, string>(0, "默认") };
            FieldColumns = new ObservableCollection<AppendColumn>();
            // SetColumns is called from the base constructor, so an override runs before the
            // derived constructor body and sees only that class's field initializers.
            SetColumns(FieldColumns);
        }

        public ITaskResult QueryData()
        {
            var taskResult = new TaskResult();

            // All three queries run at once on thread-pool threads and read MenuId concurrently.
            var handleBatchInfo = Task<ITaskResult>.Factory.StartNew(()=>GetBatchInfo());
            var handleMarketInfos= Task<ITaskResult>.Factory.StartNew(() => GetMarketInfos());
            var handleGetFileInfo= Task<ITaskResult>.Factory.StartNew(() => GetFileInfo());
            // This blocks the caller until every query finishes; an exception thrown inside a
            // query surfaces here as an AggregateException.
            Task.WaitAll(handleBatchInfo,handleMarketInfos,handleGetFileInfo);

            // Results are checked in batch, market, file order, and the first failed result is
            // returned unchanged before any collection is touched.
            foreach (var task in new[]{handleBatchInfo,handleMarketInfos,handleGetFileInfo})
            {
                if (task.Result.IsError)
                {
                    return task.Result;
                }
            }

            // Each batch is appended after the default entry. For example, batches 1 and 2 give
            // the list 0, 1, 2.
            if (handleBatchInfo.Result is ITaskResult<List<BatchInfo>> batchInfoResult)
            {
                batchInfoResult.Result.ForEach(i => SettBatchNos.Add(new KeyValue<int, string>(i.BatchNo,i.BatchName)));
            }

            //执行市场信息的选择
            if (handleMarketInfos.Result is ITaskResult<List<MarketInfo>> MarketInfoResult)
            {

                MarketInfos = MarketInfoResult.Result;
                // Each FileSource group becomes one MarketFileModel. Infos with sources A, A and B
                // give two entries, with two and one MarketInfo.
                var groupMarketInfos = MarketInfoResult.Result.GroupBy(i => i.FileSource);
                if (groupMarketInfos != null)
                {
                    foreach (var item in groupMarketInfos)
                    {
                        var marketFile = new MarketFileModel { FileSource = item.Key };
                        marketFile.MarketName = marketFile.MarketChgs(item.Key);
                        marketFile.MarketInfos = new List<MarketInfo>(item);
                        // 排序，
                        marketFile.MarketInfos.Sort((n, o) => n.FileType - o.FileType);
                        MarketFiles.Add(marketFile);
                    }
                }

                
            }

            // The subclass handles the file result only after both collections are filled, so it
            // can use them.
            DealFileInfo(handleGetFileInfo.Result);
            
            // On success a new empty result is returned, not the data from any query.
            return taskResult;
        }

        /// <summary>
        /// 设置文件信息
        /// </summary>
        /// <param name="file"></param>
        /// <param name="ActionIn">0为新增 1为修改</param>
        /// <returns></returns>
        public ITaskResult SetFileModel(FileModel file, int ActionIn)
        {
            var result = new TaskResult();
            // errorMsg is copied only when SetArgFile reports failure.
            if (!SetArgFile(file, ActionIn, out var errorMsg))
            {
                result.IsError = true;
                result.ErrorInfo = errorMsg;
            }
            return result;
        }

        /// <summary>
        /// 查询市场信息
        /// </summary>
        /// <returns></returns>
        private ITaskResult GetMarketInfos()
        {
            var taskResult = new TaskResult<List<MarketInfo>>();

            var marketInfoQueryCmd = SettleDomainContext.CommandManager.QueryMarketInfoCommand;
            MarketInfoRequest req = new MarketInfoRequest();
            req.MenuId = MenuId;
            req.FunctionId = AllMarketFunctionId;

            // The method returns taskResult right after this call, so it depends on the callback
            // having filled taskResult synchronously.
            marketInfoQueryCmd.ExecuteSync(req, res =>
            {
                taskResult.IsError = res.IsError;
                if (!res.IsError)
                {
                    // 一个业务市场，可能会对应多个平台的市场, 需要获取市场信息。
                    if (res.Result != null && res.Result.Count > 0)
                    {
                        res.Result.Sort();
                        taskResult.Result = res.Result;
                    }
                    else
                    {
                        taskResult.IsError = true;
                        taskResult.ErrorInfo = "服务程序未配置市场";
                    }
                }
                else
                {
                    // The error path is appended straight after the message, with no separator.
                    taskResult.ErrorInfo = res.ErrorMessage + res.ErrorPath;
                }
            });

            return taskResult;
        }


        /// <summary>
        /// 查询批次信息
        /// </summary>
        /// <returns></returns>
        private ITaskResult GetBatchInfo()
        {
            var taskResult = new TaskResult<List<BatchInfo>>();

            var queryCmd = SettleDomainContext.CommandManager.SettBatchInfoQueryCommand;
            SettBatchInfoQueryRequest req = new SettBatchInfoQueryRequest();
            req.MenuId = MenuId;

            queryCmd.ExecuteSync(req, res =>
            {
                taskResult.IsError = res.IsError;
                if (!res.IsError)
                {
                    if (res.Result.Count==0)
                    {
                        taskResult.IsError = true;
                        taskResult.ErrorInfo = "批次信息配置不存在";
                    }
                    else
                    {
                        var batchInfos = res.Result.ToList();
                        // A null result from QueryBatchItems covers both a failed query and an
                        // empty one. An item list that is empty after filtering still gives a
                        // successful, empty result.
                        var batchItems = QueryBatchItems(MenuId);
                        if (batchItems == null)
                        {
                            taskResult.IsError = true;
                            taskResult.ErrorInfo = "批次信息配置不存在";
                        }
                        else
                        {
                            var batchInfoResults = new List<BatchInfo>();
                            int index = 0;
                            // Each batch item keeps its number and takes the name of the batch
                            // info with the same number, or a fallback name numbered by a counter.
                            // With items 1, 2 and 5 and names only for 1 and 5, batch 2 gets the
                            // fallback with counter 1.
                            batchItems.ForEach(item =>
                            {
                                var result = new BatchInfo()
                                {
                                    BatchNo = item.BatchNo,
                                    BatchName = batchInfos.FirstOrDefault(p => p.BatchNo == item.BatchNo)?.BatchName ?? $"其他{++index}"
                                };
                                batchInfoResults.Add(result);
                            });
                            taskResult.Result = batchInfoResults;
                        }
                    }
                }
                else
                {
                    taskResult.ErrorInfo = res.ErrorMessage + res.ErrorPath;
                }
            });

            return taskResult;
        }

        /// <summary>
        /// Returns null if the query fails or returns nothing. Otherwise it keeps only the items
        /// whose trimmed BusiflowId equals DataDeal, and keeps the first item for each BatchNo.
        /// </summary>
        public static List<BatchItem> QueryBatchItems(int menuId)
        {
            List<BatchItem> result=new List<BatchItem>();

            var queryCmd = SettleDomainContext.CommandManager.SettBatchItemQueryCommand;
            SettBatchItemQueryRequest req = new SettBatchItemQueryRequest();
            req.MenuId = menuId;
            queryCmd.ExecuteSync(req, res =>
            {
                if (!res.IsError)
                {
                    if (res.Result.Count == 0)
                    {
                        result = null;
                    }
                    else
                    {
                        result = res.Result.Where(x=>x.BusiflowId.Trim()=="DataDeal")
                            .Distinct(new Compare()).ToList();
                    }
                }
                else
                {
                    result = null;
                }
            });
            return result;
        }

        /// <summary>
        /// Two batch items count as equal when their BatchNo matches, whatever their other fields
        /// are.
        /// </summary>
        public class Compare : IEqualityComparer<BatchItem>
        {
            public bool Equals(BatchItem x, BatchItem y) => x.BatchNo == y.BatchNo;

            public int GetHashCode(BatchItem obj) => obj.BatchNo.GetHashCode();
        }
    }

}
