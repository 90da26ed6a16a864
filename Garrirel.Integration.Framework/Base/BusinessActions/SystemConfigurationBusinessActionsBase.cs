/*
 * Reads and writes system configuration settings by delegating both calls to the facade given to
 * the constructor. Neither method inspects or changes the message; the facade's reply, which may
 * be a different instance, is returned to the caller. Both are virtual, so a subclass can validate
 * or adjust settings around the facade call.
 */
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Interfaces.Facades;
using Garrirel.Integration.Framework.Interfaces.Services;
using Garrirel.Integration.Framework.Base.BusinessActions;
using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Framework.Base.BusinessActions
{
    /// <summary>
    /// Base class for SystemConfiguration BusinessActions.
    /// </summary>
    public abstract class SystemConfigurationBusinessActionsBase : ISystemConfigurationService
    {
        #region Fields

        /// <summary>
        /// Protected and writable, so a subclass may replace the facade; both service methods read
        /// it on every call rather than caching anything.
        /// </summary>
        protected ISystemConfigurationFacade _systemConfigurationFacade;

        #endregion

        #region Constructors

        /// <summary>
        /// Stored as given with no null check, so a null facade only fails later, when a setting is
        /// read or written.
        /// </summary>
        protected SystemConfigurationBusinessActionsBase(ISystemConfigurationFacade facade)
        {
            _systemConfigurationFacade = facade;
        }

        #endregion

        #region Services
        /// <summary>
        /// <see cref="ISystemConfigurationService">ISystemConfigurationService</see>.GetSystemConfigurationSettings
        /// </summary>
        /// <param name="message"><see cref="ISystemConfigurationService">ISystemConfigurationService</see>.GetSystemConfigurationSettings</param>
        /// <returns><see cref="ISystemConfigurationService">ISystemConfigurationService</see>.GetSystemConfigurationSettings</returns>
        public virtual SystemConfigurationMessageBase GetSystemConfigurationSettings(SystemConfigurationMessageBase message)
        {
            return _systemConfigurationFacade.GetSystemConfigurationSettings(message);
        }

        /// <summary>
        /// <see cref="ISystemConfigurationService">ISystemConfigurationService</see>.SetSystemConfigurationSettings
        /// </summary>
        /// <param name="message"><see cref="ISystemConfigurationService">ISystemConfigurationService</see>.SetSystemConfigurationSettings</param>
        /// <returns><see cref="ISystemConfigurationService">ISystemConfigurationService</see>.SetSystemConfigurationSettings</returns>
        public virtual SystemConfigurationMessageBase SetSystemConfigurationSettings(SystemConfigurationMessageBase message)
        {
            return _systemConfigurationFacade.SetSystemConfigurationSettings(message);
        }
        #endregion
    }
}
