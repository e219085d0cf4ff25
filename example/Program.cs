using System;
using System.Windows;
using PELVORIO.Plugins.SecuSettleArg;
using PELVORIO.Plugins.SecuSettleArg.View;
using PELVORIO.Plugins.SecuSettleArg.ViewModel;
using PELVORIO.Plugins.SettleDomain;
using PELVORIO.Wpf.Core.Sdk;
using Stubs;

namespace PELVORIO.Plugins.SecuSettleArg.Example
{
    /// <summary>
    /// Does the host's part: sets the contexts going over the settlement server stand-in and shows
    /// the screen for the sample menu in the main window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var server = SampleData.Create();
            SettleDomainContext.CommandManager = new SettleDomain.Sdk.CommandManager(server);
            SecuSettleArgContext.CommandManager = new Sdk.CommandManager(new ApiHandler(server));

            var screen = new SecuSettleArgFileView { DataContext = new SecuSettleArgFileViewModel { MenuId = SampleData.MenuId } };
            new Application().Run(new Window { Title = "结算参数文件", Width = 1000, Height = 600, Content = screen });
        }
    }
}
