/*
 * Queries the upstream data sync table configuration through function 315017. The reply is parsed
 * into SecuArgDataSyncConfigQueryResponse, where each Parser call appends one row.
 */
using TORREBEX.Communication;
using PELVORIO.Plugins.SecuSettleArg.Sdk.Response;
using PELVORIO.Plugins.SettleDomain.Sdk.Request;

namespace PELVORIO.Plugins.SecuSettleArg.Sdk.Request
{
    public class SecuArgDataSyncConfigQueryRequest : BusinessRequest<SecuArgDataSyncConfigQueryResponse>
    {
        public override int FunctionNo
        {
            get { return 315017; }
        }

        protected override void AddParams(IT2Packer packer)
        {
            // The only field sent is a fixed action_in of 1.
            packer.AddField("action_in", (sbyte)T2DataType.intType, 1);
        }
    }
}
