/*
 * Holds one file configuration row parsed by SecuArgFileInfoResponse. Caption is never filled by
 * that parser, so the grid takes its captions from market info.
 */
namespace PELVORIO.Plugins.SecuSettleArg.Sdk.Model
{
    public class SecuArgFileInfo
    {
        /// <summary>
        /// 说明
        /// </summary>
        public string Caption { get; set; }
        public int FileType { get; set; }
        public string SeatNo { get; set; }

        public string FilePath { get; set; }

        public char DealMode { get; set; }

        public char TimeType { get; set; }

        public int SettBatchNo { get; set; }
    }
}
