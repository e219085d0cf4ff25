// Stand-in for the control libraries TORREBEX.WPF.Core (view-model base, relay commands) and
// TORREBEX.WPF.Controls (message boxes, shown with WPF's own MessageBox), and for the host
// framework's view-model base in PELVORIO.Framework.Core.Plugin. The commands never touch WPF's
// CommandManager, so view models built on them run without WPF.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace TORREBEX.WPF.Core
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class RelayCommand : ICommand
    {
        private readonly Action execute;

        public RelayCommand(Action execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute();
        }
    }

    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> execute;

        public RelayCommand(Action<T> execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute((T)parameter);
        }
    }
}

namespace TORREBEX.WPF.Controls
{
    public enum MessageBoxEm
    {
        error,
        info
    }

    public static class HsMessageBox
    {
        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult)
        {
            return System.Windows.MessageBox.Show(owner, text, caption, button, image, defaultResult);
        }

        public static MessageBoxResult MessageBox(this string text, MessageBoxEm em, MessageBoxButton button)
        {
            return em == MessageBoxEm.error
                ? System.Windows.MessageBox.Show(text, "错误", button, MessageBoxImage.Error)
                : System.Windows.MessageBox.Show(text, "提示", button, MessageBoxImage.Information);
        }
    }
}

namespace PELVORIO.Framework.Core.Plugin
{
    public class UfcViewModel : TORREBEX.WPF.Core.ViewModelBase
    {
        /// <summary>
        /// 菜单ID, set by the host when it opens the screen
        /// </summary>
        public int MenuId { get; set; }
    }
}
