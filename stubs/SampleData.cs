// Sample data for the example program, which stands for the host: a settlement server stand-in
// with markets of two file sources, batches with their DataDeal batch items, a deployment for the
// example's menu and a few file rows.
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using TORREBEX.Communication;

namespace Stubs
{
    public static class SampleData
    {
        public const int MenuId = 3151;

        public static SettleServer Create()
        {
            var server = new SettleServer();
            server.Deployments.Add(MenuId);
            server.Markets.AddRange(new[]
            {
                new MarketInfo { FileSource = "ShangHaiExchange", FileType = 1, Caption = "上交所成交明细" },
                new MarketInfo { FileSource = "ShangHaiExchange", FileType = 2, Caption = "上交所证券变动" },
                new MarketInfo { FileSource = "ShenZhenExchange", FileType = 11, Caption = "深交所成交明细" },
                new MarketInfo { FileSource = "ShenZhenExchange", FileType = 12, Caption = "深交所证券变动" }
            });
            server.Batches.AddRange(new[]
            {
                new BatchInfo { BatchNo = 1, BatchName = "日间批次" },
                new BatchInfo { BatchNo = 2, BatchName = "夜间批次" }
            });
            server.BatchItems.AddRange(new[]
            {
                new BatchItem { BatchNo = 1, BusiflowId = "DataDeal" },
                new BatchItem { BatchNo = 2, BusiflowId = "DataDeal" }
            });
            server.Files.Add(File(1, "A001", @"D:\settle\sh\gh.dbf", '1', '0', 1));
            server.Files.Add(File(2, "A001", @"D:\settle\sh\bgh.dbf", '0', '1', 2));
            server.Files.Add(File(11, "S001", @"D:\settle\sz\sjsmx.dbf", '1', '0', 1));
            return server;
        }

        private static T2Record File(int fileType, string seatNo, string path, char dealMode, char timeType, int batchNo)
        {
            return new T2Record
            {
                { "file_type", fileType }, { "seat_no", seatNo }, { "filename", path },
                { "deal_mode", dealMode }, { "time_type", timeType }, { "sett_batch_no", batchNo }
            };
        }
    }
}
