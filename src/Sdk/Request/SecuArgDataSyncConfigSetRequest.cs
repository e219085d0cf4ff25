/*
 * Enables or disables one upstream sync table, identified by subsystem and table name, through
 * function 315251. The reply carries no data, so the caller can only check error status.
 */
using TORREBEX.Communication;
using PELVORIO.Plugins.SettleDomain.Sdk.Request;
using PELVORIO.Plugins.SettleDomain.Sdk.Response;
namespace PELVORIO.Plugins.SecuSettleArg.Sdk.Request
{
    /// <summary>
    /// 设置上游数据表的
    /// </summary>
    public class SecuArgDataSyncConfigSetRequest : BusinessRequest<NoReturnResponse>
    {

        public int SubSysId { get; set; }
        public string TableName { get; set; }
        public char EnableStatus { get; set; }

        public override int FunctionNo
        {
            get { return 315251; }
        }

        protected override void AddParams(IT2Packer packer)
        {
            // Uses the field name subsys_id_x, the same name the sync query reply is read with;
            // the deal-after set request sends subsys_id instead.
            packer.AddField("subsys_id_x", (sbyte)T2DataType.intType, SubSysId);
            packer.AddField("table_name", (sbyte)T2DataType.strType, TableName);
            packer.AddField("enable_status", (sbyte)T2DataType.charType, EnableStatus);

        }
    }
}
