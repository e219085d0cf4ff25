/*
 * Collects data sync configuration rows from the 315017 reply. The constructor creates an empty
 * InfoList, and each Parser call on a result set appends exactly one DataConfigInfo. TableCaption
 * is read from the "remark" field, and EnableStatus defaults to '1' when the field is absent. The
 * object-based Parser overload does nothing.
 */
using System.Collections.Generic;
using PELVORIO.Wpf.Core.Sdk;
using TORREBEX.Communication;
using PELVORIO.Plugins.SecuSettleArg.Sdk.Model;

namespace PELVORIO.Plugins.SecuSettleArg.Sdk.Response
{
    public class SecuArgDataSyncConfigQueryResponse : IResponse
    {
        public List<DataConfigInfo> InfoList { get; private set; }

        public SecuArgDataSyncConfigQueryResponse()
        {
            // InfoList starts empty, so a reply with no rows leaves an empty list rather than
            // null.
            InfoList = new List<DataConfigInfo>();
        }

        public void Parser(object info)
        {

        }

        public void Parser(IT2UnPacker unpacker)
        {
            // The unpacker is used as a result set positioned on the current row.
            var rs = unpacker as IT2ResultSet;

            DataConfigInfo item = new DataConfigInfo()
            {
                SubSysId = rs.GetInt("subsys_id_x"),
                TableName=rs.GetStr("table_name"),
                TableCaption = rs.GetStr("remark"),
                PreStepStr=rs.GetStr("pre_step_str"),
                ParamData=rs.GetStr("param_data"),
                ClearStatus=rs.GetChar("clear_status"),
                JoinTableName=rs.GetStr("join_table_name"),
                WhereStr=rs.GetStr("where_str"),
                FilterFieldStr=rs.GetStr("filter_field_str"),
                EnableStatus=rs.GetChar("enable_status",'1')
            };
            InfoList.Add(item);
        }
    }
}
