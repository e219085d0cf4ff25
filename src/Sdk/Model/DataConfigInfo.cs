/*
 * Carries one data table configuration row as the server reply parsers fill it. ClearStatus and
 * EnableStatus stay char codes here, whereas DataConfigModel holds them as bool.
 */
namespace PELVORIO.Plugins.SecuSettleArg.Sdk.Model
{
    public class DataConfigInfo
    {
        public int SubSysId { get; set; }

        public string TableName { get; set; }

        public string TableCaption { get; set; }

        public string PreStepStr { get; set; }

        public string ParamData { get; set; }

        public char ClearStatus { get; set; }

        public string JoinTableName { get; set; }

        public string WhereStr { get; set; }

        public string FilterFieldStr { get; set; }

        public char EnableStatus { get; set; }
    }
}
