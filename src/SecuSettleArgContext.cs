using System.Collections.Generic;
using PELVORIO.Plugins.SettleDomain.Model;

namespace PELVORIO.Plugins.SecuSettleArg
{
    /// <summary>
    /// Plug-in wide state: the command manager, set once at start from the host's ApiHandler, and
    /// the code lists that the grid and the edit dialog show.
    /// </summary>
    public static class SecuSettleArgContext
    {
        public static Sdk.CommandManager CommandManager { get; set; }

        /// <summary>
        /// 文件处理模式
        /// </summary>
        public static List<KeyValue<char, string>> FileDealModes { get; } = new List<KeyValue<char, string>>
        {
            new KeyValue<char, string>('0', "不处理"),
            new KeyValue<char, string>('1', "处理")
        };

        /// <summary>
        /// 时间类型
        /// </summary>
        public static List<KeyValue<char, string>> TimeTypes { get; } = new List<KeyValue<char, string>>
        {
            new KeyValue<char, string>('0', "当日"),
            new KeyValue<char, string>('1', "上一日")
        };
    }
}
