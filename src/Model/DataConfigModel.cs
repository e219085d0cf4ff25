/*
 * Holds one data table configuration row for binding in the UI. Only EnableStatus raises a change
 * notification, so toggling it refreshes bound views while the other fields are plain values set
 * once.
 */
using PELVORIO.Plugins.SettleDomain.Model;
namespace PELVORIO.Plugins.SecuSettleArg.Model
{
    public class DataConfigModel : BaseNotifyPropertyChanged
    {
        /// <summary>
        /// Backing store for EnableStatus. It is kept as a bool here, whereas DataConfigInfo
        /// carries the same flag as a char code.
        /// </summary>
        private bool m_EnableStatus;
        public int SubSysId { get; set; }

        public string SubSysIdFormat { get; set; }

        public string TableName { get; set; }

        public string TableCaption { get; set; }

        public string PreStepStr { get; set; }

        public string ParamData { get; set; }

        public bool ClearStatus { get; set; }

        public string JoinTableName { get; set; }

        public string WhereStr { get; set; }

        public string FilterFieldStr { get; set; }

        public bool EnableStatus
        {
            get { return m_EnableStatus; }
            set { m_EnableStatus = value;OnPropertyChanged("EnableStatus");}
        }
    }
}
