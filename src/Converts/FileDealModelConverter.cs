/*
 * Two one-way WPF converters turn a char code into display text by finding the first entry with
 * that key in a key/value list on SecuSettleArgContext. A code with no matching entry shows a
 * fixed fallback text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using PELVORIO.Plugins.SettleDomain.Model;

namespace PELVORIO.Plugins.SecuSettleArg.Converts
{
    public class FileDealModelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            // Any value that is not a char, including null, becomes an empty string here, while
            // TimeTypeConverter shows the fallback text instead.
            if (value is char mode)
            {
                return SecuSettleArgContext.FileDealModes.FirstOrDefault(i => i.Key == mode)?.Value ?? "未知";
            }
            return "";
        }

        /// <summary>
        /// Converting back always throws, so bindings that use these converters must be one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class TimeTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is char mode)
            {
                return SecuSettleArgContext.TimeTypes.FirstOrDefault(i => i.Key == mode)?.Value ?? "未知";
            }
            return "未知";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
