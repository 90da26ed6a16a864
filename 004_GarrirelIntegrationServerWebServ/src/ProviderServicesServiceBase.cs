namespace Garrirel.Integration.Server.WebServices
{
    using System.Security.Cryptography.X509Certificates;

    using System.Web.Services;

    using Garrirel.Integration.Common.BusinessRules;
    using Garrirel.Integration.Common.Messages;
    using Garrirel.Integration.Common.Security;

    using Garrirel.Integration.Server.DataAccess;    
    using Garrirel.Integration.Framework;
    using Garrirel.Integration.Framework.Resolvers;
    using Garrirel.Integration.Framework.Interfaces.Services;

    /// <summary>
    /// This service provides provider services operations.
    /// </summary>
    [WebService(Namespace = "http://www.garrirel.com/Integration/")]
    public abstract class ProviderServicesServiceBase : WebServiceBase, IProviderServicesService
    {
	}
}
