/*
 * Abstract tracker service covering task and template reads and task creation, editing and
 * insertion, each handed unchanged to the facade given to the constructor. Every method is virtual
 * and returns the facade's reply, so subclasses can add behaviour around any single operation.
 */
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Interfaces.Facades;
using Garrirel.Integration.Framework.Interfaces.Services;
using Garrirel.Integration.Framework.Base.BusinessActions;
using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Framework.Base.BusinessActions
{
    public abstract class TrackerBusinessActionsBase : ITrackerService
    {
        /// <summary>
        /// Shared by all five operations; protected and writable, so a subclass may replace it.
        /// </summary>
        protected ITrackerFacade _trackerFacade;

        protected TrackerBusinessActionsBase(ITrackerFacade facade)
        {
            _trackerFacade = facade;
        }

        public virtual TrackerMessageBase GetTasks(TrackerMessageBase message)
        {
            return _trackerFacade.GetTasks(message);
        }

        public virtual TrackerMessageBase GetTemplates(TrackerMessageBase message)
        {
            return _trackerFacade.GetTemplates(message);
        }

        public virtual TrackerMessageBase CreateTask(TrackerMessageBase message)
        {
            return _trackerFacade.CreateTask(message);
        }

        public virtual TrackerMessageBase EditTask(TrackerMessageBase message)
        {
            return _trackerFacade.EditTask(message);
        }

        public virtual TrackerMessageBase InsertTask(TrackerMessageBase message)
        {
            return _trackerFacade.InsertTask(message);
        }
    }
}
