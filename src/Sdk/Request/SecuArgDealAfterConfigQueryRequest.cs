/*
 * Queries the after-processing upload configuration through function 315055. Rows are parsed by
 * SecuArgDealAfterConfigQueryResponse, and the request itself takes no caller input.
 */
using TORREBEX.Communication;
using PELVORIO.Plugins.SecuSettleArg.Sdk.Response;
using PELVORIO.Plugins.SettleDomain.Sdk.Request;

namespace PELVORIO.Plugins.SecuSettleArg.Sdk.Request
{
    /// <summary>
    /// 查询处理后上传配置
    /// </summary>
    public class SecuArgDealAfterConfigQueryRequest : BusinessRequest<SecuArgDealAfterConfigQueryResponse>
    {
        public override int FunctionNo
        {
            get { return 315055; }
        }

        protected override void AddParams(IT2Packer packer)
        {
            // The action_in value is fixed at 1, as in the data sync query.
            packer.AddField("action_in", (sbyte)T2DataType.intType, 1);
        }
    }
}
