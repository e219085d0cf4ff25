/*
 * Collects file configuration rows from the 315100 reply into SecuArgFileInfos, adding one entry
 * per Parser call. Caption is not read, and blank DealMode or TimeType chars are replaced later in
 * SecuFileModel.DealFileInfo.
 */
using System.Collections.Generic;
using PELVORIO.Wpf.Core.Sdk;
using TORREBEX.Communication;
using PELVORIO.Plugins.SecuSettleArg.Sdk.Model;

namespace PELVORIO.Plugins.SecuSettleArg.Sdk.Response
{
    public class SecuArgFileInfoResponse : IResponse
    {
        public SecuArgFileInfoResponse()
        {
            // The list is created up front, so DealFileInfo can iterate it even when the reply has
            // no rows.
            SecuArgFileInfos = new List<SecuArgFileInfo>();
        }
        public List<SecuArgFileInfo> SecuArgFileInfos { get; private set; }
        public void Parser(object info)
        {

        }

        public void Parser(IT2UnPacker unpacker)
        {
            var rs = unpacker as IT2ResultSet;

            SecuArgFileInfo item = new SecuArgFileInfo()
            {
                FilePath = rs.GetStr("filename"),
                FileType=rs.GetInt("file_type"),
                SeatNo=rs.GetStr("seat_no"),
                DealMode=rs.GetChar("deal_mode"),
                TimeType=rs.GetChar("time_type"),
                SettBatchNo=rs.GetInt("sett_batch_no")
            };

            SecuArgFileInfos.Add(item);
        }
    }
}
