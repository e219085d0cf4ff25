/*
 * Exposes the settlement-argument file and config server calls as work commands that the UI can
 * run. Each property getter builds a new WorkCommand whose delegate sends the request through the
 * shared ApiHandler with the same timeout. The delegate then maps the typed response to the
 * command's result: a list, a string, or a fixed 1 for set calls that return no data. The handler
 * passed to the constructor is the only state, and all six commands use it.
 */
using PELVORIO.Plugins.SecuSettleArg.Sdk.Model;
using PELVORIO.Plugins.SecuSettleArg.Sdk.Request;
using PELVORIO.Plugins.SecuSettleArg.Sdk.Response;
using PELVORIO.Plugins.SettleDomain.Sdk.Response;
using PELVORIO.Wpf.Core.Sdk;
using PELVORIO.Wpf.Core.Threading;
using System.Collections.Generic;

namespace PELVORIO.Plugins.SecuSettleArg.Sdk
{
    public class CommandManager
    {
        private ApiHandler apiHandle;
        /// <summary>
        /// Passed as the timeout argument to every Execute call below, so changing it affects all
        /// six commands at once.
        /// </summary>
        private const int TimeOutAppend = 10000;

        public CommandManager(ApiHandler apiHandle)
        {
            this.apiHandle = apiHandle;
        }
        /// <summary>
        /// A new command object is created on every read of the property, so two reads give two
        /// distinct instances.
        /// </summary>
        public IWorkCommand<SecuArgFileInfoRequest, List<SecuArgFileInfo>> SecuArgFileInfoCommand
        {
            get
            {
                return new WorkCommand<SecuArgFileInfoRequest, List<SecuArgFileInfo>>((o) =>
                {
                    return apiHandle.Execute<SecuArgFileInfoResponse>(o, TimeOutAppend).SecuArgFileInfos;
                });
            }
        }

        public IWorkCommand<SecuArgFileSetRequest, string> SecuArgFileSetCommand
        {
            get
            {
                return new WorkCommand<SecuArgFileSetRequest, string>((o) =>
                {
                    // The result is the response object's ToString text rather than one of its
                    // fields, so its content depends on how the response type formats itself.
                    return apiHandle.Execute<SecuArgFileSetResponse>(o, TimeOutAppend).ToString();
                });
            }
        }

        public IWorkCommand<SecuArgDataSyncConfigQueryRequest, List<DataConfigInfo>> SecuArgDataSyncConfigQueryCommand
        {
            get
            {
                return new WorkCommand<SecuArgDataSyncConfigQueryRequest, List<DataConfigInfo>>((o) =>
                {
                    return apiHandle.Execute<SecuArgDataSyncConfigQueryResponse>(o, TimeOutAppend).InfoList;
                });
            }
        }

        public IWorkCommand<SecuArgDataSyncConfigSetRequest, int> SecuArgDataSyncConfigSetCommand
        {
            get
            {
                return new WorkCommand<SecuArgDataSyncConfigSetRequest, int>((o) =>
                {
                    // Set requests are answered with a NoReturnResponse that is discarded.
                    apiHandle.Execute<NoReturnResponse>(o, TimeOutAppend);
                    // The constant 1 is returned whenever Execute returns without throwing, so
                    // callers learn only that the call completed.
                    return 1;
                });
            }
        }

        public IWorkCommand<SecuArgDealAfterConfigQueryRequest, List<DataConfigInfo>> SecuArgDealAfterConfigQueryCommand
        {
            get
            {
                return new WorkCommand<SecuArgDealAfterConfigQueryRequest, List<DataConfigInfo>>((o) =>
                {
                    return apiHandle.Execute<SecuArgDealAfterConfigQueryResponse>(o, TimeOutAppend).InfoList;
                });
            }
        }

        public IWorkCommand<SecuArgDealAfterConfigSetRequest, int> SecuArgDealAfterConfigSetCommand
        {
            get
            {
                return new WorkCommand<SecuArgDealAfterConfigSetRequest, int>((o) =>
                {
                    apiHandle.Execute<NoReturnResponse>(o, TimeOutAppend);
                    return 1;
                });
            }
        }
    }
}
