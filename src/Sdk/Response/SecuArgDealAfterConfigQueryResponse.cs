/*
 * Collects after-processing upload rows from the 315055 reply, one DataConfigInfo per Parser call.
 * It reads subsys_id and takes the caption from "busin_caption". WhereStr and FilterFieldStr are
 * not read, so they stay null, and EnableStatus falls back to '1'.
 */
using System.Collections.Generic;
using PELVORIO.Wpf.Core.Sdk;
using TORREBEX.Communication;
using PELVORIO.Plugins.SecuSettleArg.Sdk.Model;

namespace PELVORIO.Plugins.SecuSettleArg.Sdk.Response
{
    public class SecuArgDealAfterConfigQueryResponse : IResponse
    {
        public List<DataConfigInfo> InfoList { get; private set; }

        /// <summary>
        /// Starting with an empty list means an empty reply yields zero rows, not null.
        /// </summary>
        public SecuArgDealAfterConfigQueryResponse()
        {
            InfoList = new List<DataConfigInfo>();
        }

        public void Parser(object info)
        {

        }

        public void Parser(IT2UnPacker unpacker)
        {
            var rs = unpacker as IT2ResultSet;

            DataConfigInfo item = new DataConfigInfo()
            {
                SubSysId=rs.GetInt("subsys_id"),
                TableName=rs.GetStr("table_name"),
                PreStepStr=rs.GetStr("pre_step_str"),
                TableCaption = rs.GetStr("busin_caption"),
                ParamData=rs.GetStr("param_data"),
                ClearStatus=rs.GetChar("clear_status"),
                JoinTableName=rs.GetStr("join_table_name"),
                EnableStatus=rs.GetChar("enable_status",'1')
            };
            InfoList.Add(item);
        }
    }
}
