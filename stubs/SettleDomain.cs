// Stand-in for PELVORIO.Plugins.SettleDomain, the settlement domain plug-in this one builds on: its
// shared models, the request bases, and the context whose commands read the markets, batches,
// batch items and deployments held by the settlement server stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using PELVORIO.Plugins.SettleDomain.Model;
using PELVORIO.Plugins.SettleDomain.Sdk;
using PELVORIO.Plugins.SettleDomain.Sdk.Model;
using PELVORIO.Plugins.SettleDomain.Sdk.Request;
using PELVORIO.Wpf.Core.Sdk;
using PELVORIO.Wpf.Core.Threading;
using Stubs;
using TORREBEX.Communication;

namespace PELVORIO.Plugins.SettleDomain
{
    public static class SettleDomainContext
    {
        public static CommandManager CommandManager { get; set; }

        /// <summary>
        /// An error when the server holds no settlement business deployment for the menu.
        /// </summary>
        public static ITaskResult QuerySettBusinDeploy(int menuId, char businType)
        {
            var result = new TaskResult();
            if (!CommandManager.Server.Deployments.Contains(menuId))
            {
                result.IsError = true;
                result.ErrorInfo = $"菜单{menuId}未部署结算业务";
            }
            return result;
        }
    }
}

namespace PELVORIO.Plugins.SettleDomain.Sdk
{
    public class CommandManager
    {
        public CommandManager(SettleServer server)
        {
            Server = server;
        }

        public SettleServer Server { get; }

        public IWorkCommand<MarketInfoRequest, List<MarketInfo>> QueryMarketInfoCommand
        {
            get { return new WorkCommand<MarketInfoRequest, List<MarketInfo>>(o => Server.Markets.ToList()); }
        }

        public IWorkCommand<SettBatchInfoQueryRequest, List<BatchInfo>> SettBatchInfoQueryCommand
        {
            get { return new WorkCommand<SettBatchInfoQueryRequest, List<BatchInfo>>(o => Server.Batches.ToList()); }
        }

        public IWorkCommand<SettBatchItemQueryRequest, List<BatchItem>> SettBatchItemQueryCommand
        {
            get { return new WorkCommand<SettBatchItemQueryRequest, List<BatchItem>>(o => Server.BatchItems.ToList()); }
        }
    }
}

namespace PELVORIO.Plugins.SettleDomain.Model
{
    public class BaseNotifyPropertyChanged : TORREBEX.WPF.Core.ViewModelBase
    {
    }

    public class KeyValue<TKey, TValue>
    {
        public KeyValue(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public TKey Key { get; }

        public TValue Value { get; }
    }

    public interface ITaskResult
    {
        bool IsError { get; set; }

        string ErrorInfo { get; set; }
    }

    public interface ITaskResult<T> : ITaskResult
    {
        T Result { get; set; }
    }

    public class TaskResult : ITaskResult
    {
        public bool IsError { get; set; }

        public string ErrorInfo { get; set; }
    }

    public class TaskResult<T> : TaskResult, ITaskResult<T>
    {
        public T Result { get; set; }
    }

    public enum WidthUnitType
    {
        Star
    }

    /// <summary>
    /// One grid column of a subsystem's file list; a null Width leaves the grid's default width.
    /// </summary>
    public class AppendColumn
    {
        // Held as object, so that the column type also loads where WPF doesn't (the tests' Mono).
        private object converter;

        public string Header { get; set; }

        public int Ordinal { get; set; }

        public string BindingField { get; set; }

        public double? Width { get; set; }

        public WidthUnitType WidthUnitType { get; set; }

        public IValueConverter Converter
        {
            get { return (IValueConverter)converter; }
            set { converter = value; }
        }

        public string CellTempKey { get; set; }
    }
}

namespace PELVORIO.Plugins.SettleDomain.Sdk.Model
{
    /// <summary>
    /// A platform market; markets sort by file type.
    /// </summary>
    public class MarketInfo : IComparable<MarketInfo>
    {
        public string FileSource { get; set; }

        public int FileType { get; set; }

        public string Caption { get; set; }

        public int CompareTo(MarketInfo other)
        {
            return FileType.CompareTo(other.FileType);
        }
    }

    public class BatchInfo
    {
        public int BatchNo { get; set; }

        public string BatchName { get; set; }
    }

    public class BatchItem
    {
        public int BatchNo { get; set; }

        public string BusiflowId { get; set; }
    }
}

namespace PELVORIO.Plugins.SettleDomain.Sdk.Request
{
    public abstract class BusinessRequest<TResponse>
    {
        public int MenuId { get; set; }

        public abstract int FunctionNo { get; }

        protected internal abstract void AddParams(IT2Packer packer);
    }

    public class MarketInfoRequest
    {
        public int MenuId { get; set; }

        public int FunctionId { get; set; }
    }

    public class SettBatchInfoQueryRequest
    {
        public int MenuId { get; set; }
    }

    public class SettBatchItemQueryRequest
    {
        public int MenuId { get; set; }
    }
}

namespace PELVORIO.Plugins.SettleDomain.Sdk.Response
{
    public class NoReturnResponse : IResponse
    {
        public void Parser(object info)
        {
        }

        public void Parser(IT2UnPacker unpacker)
        {
        }
    }
}
