/*
 * Tests the edit dialog's view model without a window. Init without a row gives add mode. Init
 * with a row selects the matching objects from the view model's own lists. The confirm command
 * closes the dialog only once the validation handler reports no errors.
 */
using System.Collections.Generic;
using PELVORIO.Plugins.SecuSettleArg.Model;
using PELVORIO.Plugins.SecuSettleArg.ViewModel;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using Xunit;

namespace PELVORIO.Plugins.SecuSettleArg.Tests
{
    public class EditViewModelTests
    {
        [Fact]
        public void InitWithoutRowIsAddMode()
        {
            var vm = new SecuSettArgFileEditViewModel();
            vm.Init(null);
            Assert.True(vm.IsAdd);
            Assert.Equal("新增", vm.Title);
        }

        [Fact]
        public void InitWithRowSelectsItsEntries()
        {
            var kinds = new List<MarketInfo> { new MarketInfo { FileType = 11 }, new MarketInfo { FileType = 12 } };
            var batches = new[] { new KeyValue<int, string>(0, "默认"), new KeyValue<int, string>(3, "夜间") };
            // Kinds and SettBatchNos are set before Init so that it has lists to pick the row's
            // entries from.
            var vm = new SecuSettArgFileEditViewModel { Kinds = kinds, SettBatchNos = batches };

            vm.Init(new FileModel { FileType = 12, SeatNo = "S01", FilePath = "/data/a.dbf", DealMode = '1', TimeType = '1', BatchNo = 3 });

            Assert.False(vm.IsAdd);
            Assert.Equal(("S01", "/data/a.dbf"), (vm.SeatNo, vm.FilePath));
            // Assert.Same rather than Equal: the selection must be the list's own object, which a
            // combo box bound to that list shows as selected. FileType 12 picks the second market.
            Assert.Same(kinds[1], vm.FileType);
            Assert.Same(SecuSettleArgContext.FileDealModes[1], vm.DealMode);
            Assert.Same(SecuSettleArgContext.TimeTypes[1], vm.TimeType);
            // Batch 3 picks the entry with key 3, which here is the second one.
            Assert.Same(batches[1], vm.BatchNo);
        }

        [Fact]
        public void ConfirmClosesOnlyWithoutErrors()
        {
            var vm = new SecuSettArgFileEditViewModel();
            // Stands for the view, whose rules run when validation starts.
            vm.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(vm.IsStartValidation))
                {
                    // Only an empty FilePath counts as an error here, whereas the view also checks
                    // file type, seat and deal mode.
                    vm.HasErrors = string.IsNullOrEmpty(vm.FilePath);
                }
            };

            // With no path the handler sets HasErrors, so confirming leaves DialogResult null and
            // the dialog open.
            vm.ConfirmCommand.Execute(null);
            Assert.Null(vm.DialogResult);

            vm.FilePath = "/data/a.dbf";
            vm.ConfirmCommand.Execute(null);
            Assert.True(vm.DialogResult);
        }
    }
}
