/*
 * Checks that QueryData builds a subsystem's batch list and market groups from server data, and
 * that it returns the error of the first query that fails. Each test fills the server's Batches,
 * BatchItems and Markets lists, builds a new MarketsOnlyModel, calls QueryData, and then checks
 * SettBatchNos, MarketFiles or ErrorInfo. The model reaches the server through the static command
 * manager set in the constructor.
 */
using System.Collections.ObjectModel;
using System.Linq;
using PELVORIO.Plugins.SecuSettleArg.Model;
using PELVORIO.Plugins.SettleDomain;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using Stubs;
using Xunit;

namespace PELVORIO.Plugins.SecuSettleArg.Tests
{
    /// <summary>
    /// The load rules of the screen, through SubSystemFileModel.QueryData and the settlement domain
    /// stand-in over the server stand-in.
    /// </summary>
    public class SubSystemFileModelTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test starts with an empty
        /// server.
        /// </summary>
        private readonly SettleServer server = new SettleServer();

        public SubSystemFileModelTests()
        {
            // The command manager is static, so each test's constructor points it at that test's
            // own server.
            SettleDomainContext.CommandManager = new SettleDomain.Sdk.CommandManager(server);
        }

        /// <summary>
        /// A subsystem with no files of its own: SecuFileModel's grid columns need WPF.
        /// </summary>
        private class MarketsOnlyModel : SubSystemFileModel
        {
            public override char SubSystemId => '9';

            public override string SubSystemName => "";

            public override int AllMarketFunctionId => 0;

            public override string BatchBusinessProps => "";

            protected override bool SetArgFile(FileModel item, int ActionIn, out string errorMsg)
            {
                errorMsg = "";
                return true;
            }

            protected override ITaskResult GetFileInfo() => new TaskResult();

            protected override void DealFileInfo(ITaskResult result)
            {
            }

            protected override void SetColumns(ObservableCollection<AppendColumn> columns)
            {
            }
        }

        [Fact]
        public void QueryDataNamesBatchesAndGroupsMarkets()
        {
            server.Batches.AddRange(new[] { new BatchInfo { BatchNo = 1, BatchName = "日间" }, new BatchInfo { BatchNo = 2, BatchName = "夜间" } });
            // Batch 1's only item uses the Clear flow. The other items end in a trailing space.
            server.BatchItems.AddRange(new[] { 2, 7, 1, 2, 8 }.Select((no, i) => new BatchItem { BatchNo = no, BusiflowId = i == 2 ? "Clear" : "DataDeal " }));
            server.Markets.AddRange(new[] { 12, 2, 11, 1 }.Select(type => new MarketInfo { FileType = type, FileSource = type > 10 ? "ShenZhenExchange" : "ShangHaiExchange" }));
            var model = new MarketsOnlyModel();

            Assert.False(model.QueryData().IsError);

            // The expected list starts with entry 0. Batch 1 is dropped, the repeated batch 2
            // appears once under its own name, and the unnamed batches 7 and 8 are numbered in
            // order.
            Assert.Equal(new[] { "0默认", "2夜间", "7其他1", "8其他2" }, model.SettBatchNos.Select(b => b.Key + b.Value));
            // Types 12 and 11 come back as 11,12, so each market's file types are sorted
            // ascending.
            Assert.Equal(new[] { "上海市场1,2", "深圳市场11,12" }, model.MarketFiles.Select(m => m.MarketName + string.Join(",", m.MarketInfos.Select(i => i.FileType))));
        }

        [Fact]
        public void QueryDataReturnsTheFirstFailedQuery()
        {
            server.Batches.Add(new BatchInfo { BatchNo = 1, BatchName = "日间" });
            server.BatchItems.Add(new BatchItem { BatchNo = 1, BusiflowId = "DataDeal" });
            // The batch queries succeed, so the empty market list produces the error.
            Assert.Equal("服务程序未配置市场", new MarketsOnlyModel().QueryData().ErrorInfo);

            server.Batches.Clear();
            var model = new MarketsOnlyModel();
            // With Batches cleared, the batch query fails before the market query runs.
            Assert.Equal("批次信息配置不存在", model.QueryData().ErrorInfo);
            Assert.Single(model.SettBatchNos);
        }
    }
}
