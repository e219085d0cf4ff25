/*
 * Reads nothing from the 315101 reply, so callers rely only on error status.
 */
using PELVORIO.Wpf.Core.Sdk;
using TORREBEX.Communication;

namespace PELVORIO.Plugins.SecuSettleArg.Sdk.Response
{
    public class SecuArgFileSetResponse : IResponse
    {
        public void Parser(object info)
        {

        }

        public void Parser(IT2UnPacker unpacker)
        {
        }
    }
}
