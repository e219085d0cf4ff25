// Stand-in for the settlement server, in this process behind ApiHandler: tables held in memory and
// filled by its caller (the tests, the example's sample data). It answers the function numbers
// this plug-in sends from its tables, so what a set call changes, the next query returns; the
// settlement domain stand-in reads its markets, batches, batch items and deployments.
using System;
using System.Collections.Generic;
using System.Linq;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using TORREBEX.Communication;

namespace Stubs
{
    public class SettleServer
    {
        public List<T2Record> Files { get; } = new List<T2Record>();

        public List<T2Record> DataSyncConfigs { get; } = new List<T2Record>();

        public List<T2Record> DealAfterConfigs { get; } = new List<T2Record>();

        public List<MarketInfo> Markets { get; } = new List<MarketInfo>();

        public List<BatchInfo> Batches { get; } = new List<BatchInfo>();

        public List<BatchItem> BatchItems { get; } = new List<BatchItem>();

        public List<int> Deployments { get; } = new List<int>();

        /// <summary>
        /// Answers one request with its rows; an error is thrown with the server's text.
        /// </summary>
        public List<T2Record> Call(int functionNo, T2Record request)
        {
            switch (functionNo)
            {
                case 315100:
                    return Files.ToList();
                case 315101:
                    SetFile(request);
                    break;
                case 315017:
                    return DataSyncConfigs.ToList();
                case 315251:
                    SetEnableStatus(DataSyncConfigs, request, "subsys_id_x");
                    break;
                case 315055:
                    return DealAfterConfigs.ToList();
                case 315233:
                    SetEnableStatus(DealAfterConfigs, request, "subsys_id");
                    break;
                default:
                    throw new InvalidOperationException($"功能号{functionNo}不存在");
            }
            return new List<T2Record>();
        }

        /// <summary>
        /// action_in 1 adds, 2 modifies and 3 removes the row keyed by batch, file type and seat.
        /// </summary>
        private void SetFile(T2Record request)
        {
            var row = Find(Files, request, "sett_batch_no", "file_type", "seat_no");
            var action = request.GetInt("action_in");
            if (action == 1)
            {
                if (row != null)
                {
                    throw new InvalidOperationException("文件配置已存在");
                }
                request.Remove("action_in");
                Files.Add(request);
            }
            else if (row == null)
            {
                throw new InvalidOperationException("文件配置不存在");
            }
            else if (action == 2)
            {
                foreach (var field in new[] { "filename", "deal_mode", "time_type" })
                {
                    row[field] = request[field];
                }
            }
            else if (action == 3)
            {
                Files.Remove(row);
            }
            else
            {
                throw new InvalidOperationException($"操作类型{action}无效");
            }
        }

        private static void SetEnableStatus(List<T2Record> table, T2Record request, string subsysField)
        {
            var row = Find(table, request, subsysField, "table_name") ?? throw new InvalidOperationException("数据表配置不存在");
            row["enable_status"] = request["enable_status"];
        }

        private static T2Record Find(List<T2Record> table, T2Record request, params string[] keys)
        {
            return table.FirstOrDefault(row => keys.All(key => row.GetStr(key) == request.GetStr(key)));
        }
    }
}
