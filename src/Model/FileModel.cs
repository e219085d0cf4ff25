/*
 * Describes one settlement file entry shown in a market's grid. Each setter stores the value and
 * then raises a change notification under the property's own name, which is the name
 * SecuFileModel.SetColumns binds columns to, so edits show up immediately.
 */
using PELVORIO.Plugins.SettleDomain.Model;

namespace PELVORIO.Plugins.SecuSettleArg.Model
{
    public class FileModel : BaseNotifyPropertyChanged
    {
        private int fileType;
        /// <summary>
        /// String fields start empty rather than null, so bindings and request packing see text
        /// even before a value is loaded.
        /// </summary>
        private string seatNo = "";
        private string filePath = "";
        private string caption ="";
        /// <summary>
        /// DealMode and TimeType default to '0'; rows loaded by SecuFileModel.DealFileInfo instead
        /// get '1' for a blank DealMode.
        /// </summary>
        private char dealMode = '0';
        private char timeType = '0';
        private int batchNo;

        /// <summary>
        /// 文件类型
        /// </summary>
        public int FileType
        {
            get { return fileType; }
            // Notifies under "FileType", the BindingField used for the file category column.
            set { fileType = value; OnPropertyChanged("FileType"); }
        }
        public string SeatNo
        {
            get { return seatNo; }
            set { seatNo = value; OnPropertyChanged("SeatNo"); }
        }
        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; OnPropertyChanged("FilePath"); }
        }
        public string Caption
        {
            get { return caption; }
            set { caption = value; OnPropertyChanged("Caption"); }
        }

        /// <summary>
        /// 文件处理模式
        /// </summary>
        public char DealMode
        {
            get { return dealMode; }
            set { dealMode = value; OnPropertyChanged("DealMode"); }
        }

        public char TimeType
        {
            get { return timeType; }
            set { timeType = value; OnPropertyChanged("TimeType"); }
        }

        public int BatchNo
        {
            get { return batchNo; }
            set { batchNo = value; OnPropertyChanged("BatchNo"); }
        }
    }
}
