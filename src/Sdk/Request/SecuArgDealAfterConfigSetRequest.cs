/*
 * Enables or disables one after-processing upload table through function 315233. It packs the
 * subsystem id, table name and status char. It pairs with SecuArgDealAfterConfigQueryResponse,
 * which reads the same subsys_id field name. The reply type carries no data.
 */
using TORREBEX.Communication;
using PELVORIO.Plugins.SettleDomain.Sdk.Request;
using PELVORIO.Plugins.SettleDomain.Sdk.Response;

namespace PELVORIO.Plugins.SecuSettleArg.Sdk.Request
{
    /// <summary>
    /// 设置处理后上传配置
    /// </summary>
    public class SecuArgDealAfterConfigSetRequest :BusinessRequest<NoReturnResponse>
    {
        /// <summary>
        /// 子系统标识
        /// </summary>
        public int SubSysId { get; set; }

        /// <summary>
        /// 数据表名
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// 启用状态
        /// </summary>
        public char EnableStatus { get; set; }

        public override int FunctionNo
        {
            get { return 315233; }
        }

        protected override void AddParams(IT2Packer packer)
        {
            // The field name is subsys_id, not the subsys_id_x used by the data sync set request.
            packer.AddField("subsys_id", (sbyte)T2DataType.intType, SubSysId);
            packer.AddField("table_name", (sbyte)T2DataType.strType, TableName);
            packer.AddField("enable_status", (sbyte)T2DataType.charType, EnableStatus);
        }        
    }
}
