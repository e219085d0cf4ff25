using PELVORIO.Plugins.SecuSettleArg.ViewModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace PELVORIO.Plugins.SecuSettleArg.View
{
    /// <summary>
    /// The add/modify dialog: checks the required fields when its view model starts validation,
    /// and closes when the view model's DialogResult turns true; its cancel button closes it with false.
    /// </summary>
    public partial class SecuSettArgFileEditView : Window
    {
        public SecuSettArgFileEditView()
        {
            InitializeComponent();
            DataContextChanged += (s, e) =>
            {
                if (e.NewValue is SecuSettArgFileEditViewModel vm)
                {
                    vm.PropertyChanged += OnViewModelChanged;
                }
            };
        }

        private void OnViewModelChanged(object sender, PropertyChangedEventArgs e)
        {
            var vm = (SecuSettArgFileEditViewModel)sender;
            if (e.PropertyName == nameof(vm.IsStartValidation) && vm.IsStartValidation)
            {
                // & rather than && so that every failing field is marked.
                vm.HasErrors = !(Check(FileTypeBox, ComboBox.SelectedItemProperty, vm.FileType != null)
                    & Check(SeatNoBox, TextBox.TextProperty, !string.IsNullOrWhiteSpace(vm.SeatNo))
                    & Check(FilePathBox, TextBox.TextProperty, !string.IsNullOrWhiteSpace(vm.FilePath))
                    & Check(DealModeBox, ComboBox.SelectedItemProperty, vm.DealMode != null));
            }
            else if (e.PropertyName == nameof(vm.DialogResult) && vm.DialogResult == true)
            {
                DialogResult = true;
            }
        }

        private static bool Check(FrameworkElement element, DependencyProperty property, bool valid)
        {
            var binding = element.GetBindingExpression(property);
            if (valid)
            {
                Validation.ClearInvalid(binding);
            }
            else
            {
                Validation.MarkInvalid(binding, new ValidationError(new DataErrorValidationRule(), binding, "必填", null));
            }
            return valid;
        }
    }
}
