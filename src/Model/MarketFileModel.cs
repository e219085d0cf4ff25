/*
 * Groups the file entries of one source market. MarketName is a display name, and FileModels is
 * the collection that SecuFileModel.DealFileInfo fills by matching FileSource.
 */
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PELVORIO.Plugins.SecuSettleArg.Model
{
    public class MarketFileModel : BaseNotifyPropertyChanged
    {
        private string fileSource = "";
        private string marketName = "";

        public MarketFileModel()
        {
            // The collection is created up front, so callers can add entries without a null check;
            // MarketInfos is left null until assigned.
            FileModels = new ObservableCollection<FileModel>();
        }
        public string FileSource
        {
            get { return fileSource; }
            set { fileSource = value; OnPropertyChanged("FileSource"); }
        }

        public string MarketName
        {
            get { return marketName; }
            set { marketName = value; OnPropertyChanged("MarketName"); }
        }

        /// <summary>
        /// Plain auto-property with no change notification, so replacing the list does not refresh
        /// bound views.
        /// </summary>
        public List<MarketInfo> MarketInfos { get; set; }

        public ObservableCollection<FileModel> FileModels { get; set; }

        /// <summary>
        /// 转英文命名的文件来源
        /// </summary>
        public string MarketChgs(string fileSource)
        {
            // Unknown or null input falls back to the Shanghai name, because no switch case
            // matches and this initial value is returned.
            string output = "上海市场";
            // Works only on the argument and ignores the instance's FileSource field; for example
            // "Bank" yields 银行（金融机构）.
            switch (fileSource)
            {
                case ("ShangHaiExchange"):
                    output = "上海市场";
                    break;
                case ("ShenZhenExchange"):
                    output = "深圳市场";
                    break;
                case ("EquitiesExchange"):
                    output = "全国股转市场";
                    break;
                case ("OTCExchange"):
                    output = "场外市场";
                    break;
                case ("Bank"):
                    output = "银行（金融机构）";
                    break;
                case ("ExternSystem"):
                    output = "外部系统";
                    break;
            }
            return output;
        }
    }
}
