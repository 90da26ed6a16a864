/*
 * Forwards tracker requests to a tracker provider's proxy: listing tasks and templates, and
 * creating, editing and inserting tasks. Each request goes through _getProxyManager first. That
 * helper picks the provider named by the message's ServiceProviderId, or else the default tracker
 * provider, and marks the message ServiceNotSupported when none is found. The proxy's reply, or
 * else the request itself, is wrapped in an EntityTrackerMessage. ProcessMessage hands results to
 * MessageUtilities.ProcessMessage. The class has no fields, so calls do not depend on each other.
 */
using System;
using System.Windows.Forms;
using Garrirel.Integration.Client.UI;
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Localization;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Interfaces.Services;
using Garrirel.Integration.Framework.Interfaces.ServiceManagers;
using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Core.ServiceManagers
{
    /// <summary>
    /// Tracker Service Manager class
    /// </summary>
    public sealed class TrackerServiceManager : ITrackerServiceManager
    {
        #region Keep visibility to Integration Core Light

        /// <summary>
        /// The constructor is internal, so only this assembly can create instances.
        /// </summary>
        internal TrackerServiceManager() { }

        #endregion


        #region Public Methods

        /// <summary></summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public IEntityTrackerData GetTasks(TrackerMessageBase message)
        {
            // A null message is logged and thrown as a NullReferenceException before any provider
            // lookup.
            if (message == null)
            {
                NullReferenceException ex = new NullReferenceException("message cannot be null");
                Log.Exception(this, "GetTasks", EventType.Error, "Attempting to use a null message.", ex);
                throw ex;
            }

            // The helper takes a MessageBase by ref, so the message is passed through a local.
            // Both refer to the same object, so any failure result the helper writes shows on
            // message too.
            MessageBase msgtemp = message;
            ITrackerService proxy = _getProxyManager(ref msgtemp);
            // The proxy's reply is wrapped; the request object is not returned in this case.
            if (proxy != null) return new EntityTrackerMessage(proxy.GetTasks(message));

            // Without a proxy, the request is returned. It carries ServiceNotSupported when no
            // provider was found. It carries no new result when a provider was found but its proxy
            // is not an ITrackerService.
            return new EntityTrackerMessage(message);
        }

        /// <summary></summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public IEntityTrackerData GetTemplates(TrackerMessageBase message)
        {
            // Uses the same null guard as GetTasks.
            if (message == null)
            {
                NullReferenceException ex = new NullReferenceException("message cannot be null");
                Log.Exception(this, "GetTemplates", EventType.Error, "Attempting to use a null message.", ex);
                throw ex;
            }

            MessageBase msgtemp = message;
            ITrackerService proxy = _getProxyManager(ref msgtemp);
            // Same flow as GetTasks, but the proxy is asked for templates.
            if (proxy != null) return new EntityTrackerMessage(proxy.GetTemplates(message));

            return new EntityTrackerMessage(message);
        }

        /// <summary></summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public IEntityTrackerData CreateTask(TrackerMessageBase message)
        {
            // Passes a null owner, so no "OwnerHandle" is added.
            return CreateTask(message, null);
        }

        /// <summary></summary>
        /// <param name="message"></param>
        /// <param name="owner"></param>
        /// <returns></returns>
        public IEntityTrackerData CreateTask(TrackerMessageBase message, IWin32Window owner)
        {
            // Uses the same null guard as the other tracker methods.
            if (message == null)
            {
                NullReferenceException ex = new NullReferenceException("message cannot be null");
                Log.Exception(this, "CreateTask", EventType.Error, "Attempting to use a null message.", ex);
                throw ex;
            }

            MessageBase msgtemp = message;
            ITrackerService proxy = _getProxyManager(ref msgtemp);
            if (proxy != null)
            {
                // The owner window handle is stored as an Int32 under "OwnerHandle" only when an
                // owner is given and a proxy exists.
                if (owner != null) message.Set("OwnerHandle", owner.Handle.ToInt32());
                return new EntityTrackerMessage(proxy.CreateTask(message));
            }

            return new EntityTrackerMessage(message);
        }

        /// <summary></summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public IEntityTrackerData EditTask(TrackerMessageBase message)
        {
            // Passes a null owner.
            return EditTask(message, null);
        }

        /// <summary></summary>
        /// <param name="message"></param>
        /// <param name="owner"></param>
        /// <returns></returns>
        public IEntityTrackerData EditTask(TrackerMessageBase message, IWin32Window owner)
        {
            if (message == null)
            {
                NullReferenceException ex = new NullReferenceException("message cannot be null");
                Log.Exception(this, "EditTask", EventType.Error, "Attempting to use a null message.", ex);
                throw ex;
            }

            MessageBase msgtemp = message;
            ITrackerService proxy = _getProxyManager(ref msgtemp);
            if (proxy != null)
            {
                // Sets "OwnerHandle" in the same way as CreateTask, before the edit request is
                // sent.
                if (owner != null) message.Set("OwnerHandle", owner.Handle.ToInt32());

                return new EntityTrackerMessage(proxy.EditTask(message));
            }

            return new EntityTrackerMessage(message);
        }

        /// <summary></summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public IEntityTrackerData InsertTask(TrackerMessageBase message)
        {
            // Passes a null owner.
            return InsertTask(message, null);
        }

        /// <summary></summary>
        /// <param name="message"></param>
        /// <param name="owner"></param>
        /// <returns></returns>
        public IEntityTrackerData InsertTask(TrackerMessageBase message, IWin32Window owner)
        {
            if (message == null)
            {
                NullReferenceException ex = new NullReferenceException("message cannot be null");
                Log.Exception(this, "InsertTask", EventType.Error, "Attempting to use a null message.", ex);
                throw ex;
            }

            MessageBase msgtemp = message;
            ITrackerService proxy = _getProxyManager(ref msgtemp);
            if (proxy != null)
            {
                // Sets "OwnerHandle" in the same way as CreateTask, before the insert request is
                // sent.
                if (owner != null) message.Set("OwnerHandle", owner.Handle.ToInt32());

                return new EntityTrackerMessage(proxy.InsertTask(message));
            }

            return new EntityTrackerMessage(message);
        }

        #endregion


        #region Private Methods

        /// <summary></summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private ITrackerService _getProxyManager(ref MessageBase message)
        {
            ProviderServiceBase provider;
            // A null or empty ServiceProviderId falls back to the default tracker provider; any
            // other value must name an installed provider.
            if (message.ServiceProviderId != null && message.ServiceProviderId != string.Empty)
                provider = IntegrationManager.Instance.GetProviderService(IntegrationService.Tracker, message.ServiceProviderId);
            else
                provider = IntegrationManager.Instance.GetDefaultProvider(IntegrationService.Tracker);

            // No provider found: the result fields are written on the caller's message and null is
            // returned, so callers return that message.
            if (provider == null)
            {
                message.Result = MessageResult.ServiceNotSupported;
                message.ResultData = "ServiceNotInstalled";
                message.ResultDetails = Language.GetLocalizedMessageString(MessageBoxText.TrackerServiceNotInstalled);
                return null;
            }

            // Returns null, with no result set, when the provider's proxy is not an
            // ITrackerService.
            return IntegrationManager.Instance.GetProxyManager(provider) as ITrackerService;
        }


        /// <summary></summary>
        /// <param name="message"></param>
        public DialogResult ProcessMessage(ref IEntityTrackerData message)
        {
            // Passes a null owner window.
            return ProcessMessage(ref message, null);
        }

        /// <summary></summary>
        /// <param name="message"></param>
        /// <param name="owner"></param>
        public DialogResult ProcessMessage(ref IEntityTrackerData message, IWin32Window owner)
        {
            if (message == null)
            {
                NullReferenceException ex = new NullReferenceException("message cannot be null");
                Log.Exception(this, "ProcessMessage", EventType.Error, "Attempting to use a null message.", ex);
                throw ex;
            }

            // A ref argument must match the parameter type exactly, so the message is passed
            // through a MessageBase local.
            MessageBase msgtemp = (MessageBase)message;
            return MessageUtilities.ProcessMessage(ref msgtemp, owner);
        }


        /// <summary></summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns a fixed display name.
            return "Tracker Service Manager";
        }


        #endregion

    }
}
