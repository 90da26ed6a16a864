namespace Garrirel.Integration.Server.WebServices
{
    using Garrirel.Integration.Common.BusinessRules;
    using Garrirel.Integration.Common.Messages;
    using Garrirel.Integration.Server.DataAccess;    
    using Garrirel.Integration.Framework;
	using Garrirel.Integration.Framework.Resolvers;
	using Garrirel.Integration.Framework.Interfaces.Services;
	using System.Web.Services;

    /// <summary>
    /// Base implementation of the SystemConfiguration service.
    /// </summary>
    [WebService(Namespace = "http://www.garrirel.com/Integration/")]
    public abstract class SystemConfigurationServiceBase : WebServiceBase, ISystemConfigurationService
    {
	}
}
