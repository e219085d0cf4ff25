/*
 * Subscribes to the view model's change notifications before running its OpenedCommand, so columns
 * published while the screen opens are already built. Each AppendColumns change throws away the
 * grid's columns and builds them again from the new list.
 */
using PELVORIO.Plugins.SecuSettleArg.ViewModel;
using PELVORIO.Plugins.SettleDomain.Model;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PELVORIO.Plugins.SecuSettleArg.View
{
    /// <summary>
    /// The settlement parameter file screen: opens its view model once when loaded, and builds the
    /// grid's columns from the view model's AppendColumns whenever they change.
    /// </summary>
    public partial class SecuSettleArgFileView : UserControl
    {
        public SecuSettleArgFileView()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Unhooking first means a later Loaded, which WPF raises again when the control is
            // taken out of the visual tree and put back, neither adds a second handler nor opens
            // the view model twice.
            Loaded -= OnLoaded;
            // DataContext must already hold a SecuSettleArgFileViewModel when Loaded fires, as
            // Program arranges. Another type makes the cast throw, and null fails at the
            // subscription below.
            var vm = (SecuSettleArgFileViewModel)DataContext;
            vm.PropertyChanged += (s, args) =>
            {
                if (args.PropertyName == nameof(vm.AppendColumns))
                {
                    BuildColumns(vm.AppendColumns);
                }
            };
            vm.OpenedCommand.Execute(null);
        }

        private void BuildColumns(IEnumerable<AppendColumn> columns)
        {
            // Clearing first makes each change replace the columns rather than add to them.
            FileGrid.Columns.Clear();
            // Sorting by Ordinal makes the list's order irrelevant; OrderBy is stable, so equal
            // ordinals keep their list order. A null list throws here.
            foreach (var item in columns.OrderBy(c => c.Ordinal))
            {
                // A CellTempKey picks a DataTemplate resource of that key, and FindResource throws
                // if none is found up the tree. Without a key, the column shows BindingField as
                // text through the optional Converter.
                DataGridColumn column = string.IsNullOrEmpty(item.CellTempKey)
                    ? new DataGridTextColumn { Binding = new Binding(item.BindingField) { Converter = item.Converter } }
                    : (DataGridColumn)new DataGridTemplateColumn { CellTemplate = (DataTemplate)FindResource(item.CellTempKey) };
                column.Header = item.Header;
                if (item.Width.HasValue)
                {
                    // Width is a star weight, so widths 1 and 2 share the spare width one third to
                    // two thirds. A null Width leaves the grid's default.
                    column.Width = new DataGridLength(item.Width.Value, DataGridLengthUnitType.Star);
                }
                FileGrid.Columns.Add(column);
            }
        }
    }
}
