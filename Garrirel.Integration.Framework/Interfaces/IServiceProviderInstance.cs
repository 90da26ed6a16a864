using System;

using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Framework.Interfaces
{
    /// <summary>
    /// One server-side instance of a service provider, made per request and disposed after it.
    /// </summary>
    public interface IServiceProviderInstance : IDisposable
    {
        /// <summary>
        /// Logs the caller on before the business facade is used.
        /// </summary>
        AuthenticationProviderBase AuthenticationProvider { get; }

        /// <summary>
        /// The facade of the provider, cast by the service to the facade interface it needs.
        /// </summary>
        object BusinessFacade { get; }

        void Ping(MessageBase message);
    }
}
