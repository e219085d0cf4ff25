/*
 * Tests the SDK's file, data sync and deal-after commands end to end against an in-memory server,
 * checking that what a set command writes comes back from the next query. Each test points the
 * static SecuSettleArgContext.CommandManager at its own server in the constructor. Run collects
 * the callback result of a command.
 */
using System.Linq;
using PELVORIO.Plugins.SecuSettleArg.Sdk.Request;
using PELVORIO.Wpf.Core.Sdk;
using PELVORIO.Wpf.Core.Threading;
using Stubs;
using TORREBEX.Communication;
using Xunit;

// The tests share the plug-in's static contexts, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELVORIO.Plugins.SecuSettleArg.Tests
{
    /// <summary>
    /// The SDK's commands as the plug-in uses them: through SecuSettleArgContext.CommandManager, a
    /// real ApiHandler and the settlement server stand-in.
    /// </summary>
    public class CommandManagerTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with empty server
        /// tables.
        /// </summary>
        private readonly SettleServer server = new SettleServer();
        private readonly Sdk.CommandManager commands;

        public CommandManagerTests()
        {
            // Reassigned in every constructor, so a manager left over from an earlier test never
            // reaches this test's server.
            SecuSettleArgContext.CommandManager = new Sdk.CommandManager(new ApiHandler(server));
            commands = SecuSettleArgContext.CommandManager;
        }

        /// <summary>
        /// The work commands here call back before ExecuteSync returns, so result is set by the
        /// time Run returns it.
        /// </summary>
        private static WorkResult<TResult> Run<TRequest, TResult>(IWorkCommand<TRequest, TResult> command, TRequest request)
        {
            WorkResult<TResult> result = null;
            command.ExecuteSync(request, r => result = r);
            return result;
        }

        /// <summary>
        /// Every call uses the same file type, seat and batch, so actions 2 and 3 reach the row
        /// that action 1 added; only path, deal mode and time type vary.
        /// </summary>
        private WorkResult<string> SetFile(int action, string path, char dealMode, char timeType)
        {
            return Run(commands.SecuArgFileSetCommand, new SecuArgFileSetRequest
            {
                FileType = 11, SeatNo = "S01", BatchNo = 2, FilePath = path, DealMode = dealMode, TimeType = timeType, ActionIn = action
            });
        }

        [Fact]
        public void FileConfigsAreAddedModifiedAndRemoved()
        {
            Assert.False(SetFile(1, "/data/sjsmx.dbf", '1', '0').IsError);
            // A second row with file type 12 and no batch; it stays in place so the removal below
            // can be seen to leave exactly this row.
            Run(commands.SecuArgFileSetCommand, new SecuArgFileSetRequest { FileType = 12, SeatNo = "S02", FilePath = "/data/b.dbf", DealMode = '0', ActionIn = 1 });

            // Single picks file type 11, so the extra row is ignored and a duplicate row would
            // fail the test.
            var file = Run(commands.SecuArgFileInfoCommand, new SecuArgFileInfoRequest()).Result.Single(f => f.FileType == 11);
            Assert.Equal(("S01", "/data/sjsmx.dbf", '1', '0', 2), (file.SeatNo, file.FilePath, file.DealMode, file.TimeType, file.SettBatchNo));

            // Action 2 copies only path, deal mode and time type onto the found row; seat and
            // batch form its key and stay as they were.
            Assert.False(SetFile(2, "/data/new.dbf", '0', '1').IsError);
            file = Run(commands.SecuArgFileInfoCommand, new SecuArgFileInfoRequest()).Result.Single(f => f.FileType == 11);
            Assert.Equal(("/data/new.dbf", '0', '1'), (file.FilePath, file.DealMode, file.TimeType));

            // Action 3 finds its row by key alone, so the blank path and modes passed here are not
            // used.
            Assert.False(SetFile(3, "", '0', '0').IsError);
            Assert.Equal(new[] { 12 }, Run(commands.SecuArgFileInfoCommand, new SecuArgFileInfoRequest()).Result.Select(f => f.FileType));

            // Modifying the removed row fails. The server's exception comes back as an error
            // result, with the server's text in ErrorMessage.
            var missing = SetFile(2, "/data/new.dbf", '0', '1');
            Assert.True(missing.IsError);
            Assert.Contains("文件配置不存在", missing.ErrorMessage);
        }

        [Fact]
        public void DataSyncConfigsAreQueriedAndEnabled()
        {
            // The first row fills every field the query reads and leaves enable_status as a space.
            server.DataSyncConfigs.Add(new T2Record
            {
                { "subsys_id_x", 5 }, { "table_name", "stock" }, { "remark", "证券持仓" }, { "pre_step_str", "p1" }, { "param_data", "d1" },
                { "clear_status", '1' }, { "join_table_name", "j1" }, { "where_str", "a=1" }, { "filter_field_str", "f1" }, { "enable_status", ' ' }
            });
            server.DataSyncConfigs.Add(new T2Record { { "subsys_id_x", 5 }, { "table_name", "fund" }, { "enable_status", '1' } });

            var stock = Run(commands.SecuArgDataSyncConfigQueryCommand, new SecuArgDataSyncConfigQueryRequest()).Result[0];
            // The space reads back as '1', the default for a blank enable_status, and remark comes
            // back as TableCaption.
            Assert.Equal((5, "stock", "证券持仓", "p1", "d1", '1', "j1", "a=1", "f1", '1'),
                (stock.SubSysId, stock.TableName, stock.TableCaption, stock.PreStepStr, stock.ParamData, stock.ClearStatus, stock.JoinTableName, stock.WhereStr, stock.FilterFieldStr, stock.EnableStatus));

            // Only the fund row matches subsystem 5 and table name fund, so only it changes.
            Assert.Equal(1, Run(commands.SecuArgDataSyncConfigSetCommand, new SecuArgDataSyncConfigSetRequest { SubSysId = 5, TableName = "fund", EnableStatus = '0' }).Result);
            var infos = Run(commands.SecuArgDataSyncConfigQueryCommand, new SecuArgDataSyncConfigQueryRequest()).Result;
            // Rows come back in insertion order because the server returns a copy of its list, so
            // '1' belongs to stock and '0' to fund.
            Assert.Equal(new[] { '1', '0' }, infos.Select(i => i.EnableStatus));
        }

        [Fact]
        public void DealAfterConfigsAreQueriedAndEnabled()
        {
            // Here enable_status is an empty string, which reads as blank just like the space
            // above, and busin_caption supplies TableCaption.
            server.DealAfterConfigs.Add(new T2Record
            {
                { "subsys_id", 5 }, { "table_name", "deal" }, { "busin_caption", "成交汇总" }, { "pre_step_str", "p1" }, { "param_data", "d1" },
                { "clear_status", '0' }, { "join_table_name", "j1" }, { "enable_status", "" }
            });
            server.DealAfterConfigs.Add(new T2Record { { "subsys_id", 5 }, { "table_name", "fee" }, { "enable_status", '1' } });

            var deal = Run(commands.SecuArgDealAfterConfigQueryCommand, new SecuArgDealAfterConfigQueryRequest()).Result[0];
            Assert.Equal((5, "deal", "成交汇总", "p1", "d1", '0', "j1", '1'),
                (deal.SubSysId, deal.TableName, deal.TableCaption, deal.PreStepStr, deal.ParamData, deal.ClearStatus, deal.JoinTableName, deal.EnableStatus));

            // This table is keyed by subsys_id rather than subsys_id_x; otherwise the set works as
            // in the data sync test.
            Assert.Equal(1, Run(commands.SecuArgDealAfterConfigSetCommand, new SecuArgDealAfterConfigSetRequest { SubSysId = 5, TableName = "fee", EnableStatus = '0' }).Result);
            var infos = Run(commands.SecuArgDealAfterConfigQueryCommand, new SecuArgDealAfterConfigQueryRequest()).Result;
            Assert.Equal(new[] { '1', '0' }, infos.Select(i => i.EnableStatus));
        }
    }
}
