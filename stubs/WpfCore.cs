// Stand-in for the client framework PELVORIO.Wpf.Core: the response contract, the ApiHandler that
// hands each request to the settlement server stand-in in this process, and the work commands.
using System;
using PELVORIO.Plugins.SettleDomain.Sdk.Request;
using Stubs;
using TORREBEX.Communication;

namespace PELVORIO.Wpf.Core.Sdk
{
    public interface IResponse
    {
        void Parser(object info);

        void Parser(IT2UnPacker unpacker);
    }

    public class ApiHandler
    {
        private readonly SettleServer server;

        public ApiHandler(SettleServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// Packs the request, lets the server answer it and parses each returned row; an error is
        /// thrown on with the function number as its source.
        /// </summary>
        public TResponse Execute<TResponse>(BusinessRequest<TResponse> request, int timeOutAppend) where TResponse : IResponse, new()
        {
            var packer = new T2Record();
            request.AddParams(packer);
            var response = new TResponse();
            try
            {
                server.Call(request.FunctionNo, packer).ForEach(row => response.Parser(row));
            }
            catch (Exception e)
            {
                e.Source = $"[{request.FunctionNo}]";
                throw;
            }
            return response;
        }
    }
}

namespace PELVORIO.Wpf.Core.Threading
{
    public interface IWorkCommand<TRequest, TResult>
    {
        void ExecuteSync(TRequest request, Action<WorkResult<TResult>> callback);
    }

    public class WorkResult<TResult>
    {
        public bool IsError { get; set; }

        public TResult Result { get; set; }

        public string ErrorMessage { get; set; }

        public string ErrorPath { get; set; }
    }

    /// <summary>
    /// Runs its function on the calling thread; an exception becomes an error result.
    /// </summary>
    public class WorkCommand<TRequest, TResult> : IWorkCommand<TRequest, TResult>
    {
        private readonly Func<TRequest, TResult> work;

        public WorkCommand(Func<TRequest, TResult> work)
        {
            this.work = work;
        }

        public void ExecuteSync(TRequest request, Action<WorkResult<TResult>> callback)
        {
            var result = new WorkResult<TResult>();
            try
            {
                result.Result = work(request);
            }
            catch (Exception e)
            {
                result.IsError = true;
                result.ErrorMessage = e.Message;
                result.ErrorPath = e.Source;
            }
            callback(result);
        }
    }
}
