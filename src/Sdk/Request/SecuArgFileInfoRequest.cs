/*
 * Requests the file configuration list through function 315100. SecuArgFileInfoResponse collects
 * the returned rows for SecuFileModel.GetFileInfo.
 */
using TORREBEX.Communication;
using PELVORIO.Plugins.SecuSettleArg.Sdk.Response;
using PELVORIO.Plugins.SettleDomain.Sdk.Request;

namespace PELVORIO.Plugins.SecuSettleArg.Sdk.Request
{
    /// <summary>
    /// 查询文件
    /// </summary>
    public class SecuArgFileInfoRequest : BusinessRequest<SecuArgFileInfoResponse>
    {
        public override int FunctionNo
        {
            get { return 315100; }
        }

        /// <summary>
        /// No fields are packed, so the request carries no filter parameters.
        /// </summary>
        protected override void AddParams(IT2Packer packer)
        {
        }
    }
}
