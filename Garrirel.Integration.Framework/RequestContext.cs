using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Server
{
    /// <summary>
    /// The request a server is serving and the credentials it came with. The servers keep one per
    /// thread; whoever calls a server sets a new one on the calling thread first.
    /// </summary>
    public class RequestContext
    {
        /// <summary>
        /// The request message; a failed log on writes its result here.
        /// </summary>
        public MessageBase Message { get; set; }

        /// <summary>
        /// The caller's credentials; null logs on as a guest.
        /// </summary>
        public UserTokenBase UserToken { get; set; }
    }
}
