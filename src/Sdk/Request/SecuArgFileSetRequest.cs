/*
 * Adds or changes one file configuration entry through function 315101. SecuFileModel.SetArgFile
 * fills it from a FileModel, passing seat, path, type, processing mode, batch, time type and the
 * caller's action code. The field names mirror those SecuArgFileInfoResponse reads back, so a
 * saved entry reappears on the next query. The reply parses nothing, and success is judged from
 * error status only.
 */
using TORREBEX.Communication;
using PELVORIO.Plugins.SettleDomain.Sdk.Request;
using PELVORIO.Plugins.SecuSettleArg.Sdk.Response;
namespace PELVORIO.Plugins.SecuSettleArg.Sdk.Request
{
    /// <summary>
    /// 设置文件
    /// </summary>
    public class SecuArgFileSetRequest : BusinessRequest<SecuArgFileSetResponse>
    {
        /// <summary>
        /// 文件类型
        /// </summary>
        public int FileType { get; set; }

        /// <summary>
        /// 席位
        /// </summary>
        public string SeatNo { get; set; }

        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// 处理模式
        /// </summary>
        public char DealMode { get; set; }

        /// <summary>
        /// 批次号
        /// </summary>
        public int BatchNo { get; set; }

        /// <summary>
        /// 时间模式
        /// </summary>
        public char TimeType { get; set; }

        /// <summary>
        /// 操作类型
        /// </summary>
        public int ActionIn { get; set; }

        public override int FunctionNo
        {
            get { return 315101; }
        }

        protected override void AddParams(IT2Packer packer)
        {
            packer.AddField("seat_no", (sbyte)T2DataType.strType, SeatNo);
            // The path is sent under "filename", the same field the query reply reads FilePath
            // from.
            packer.AddField("filename", (sbyte)T2DataType.strType, FilePath);
            packer.AddField("file_type", (sbyte)T2DataType.strType, FileType);
            packer.AddField("deal_mode", (sbyte)T2DataType.charType, DealMode);
            // BatchNo is sent as sett_batch_no, which comes back as SecuArgFileInfo.SettBatchNo.
            packer.AddField("sett_batch_no", (sbyte)T2DataType.intType, BatchNo);
            packer.AddField("time_type", (sbyte)T2DataType.charType, TimeType);
            // The action code is passed through unchanged from SetArgFile's ActionIn argument.
            packer.AddField("action_in", (sbyte)T2DataType.intType, ActionIn);
        }
    }
}
