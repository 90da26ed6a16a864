using Garrirel.Integration.Framework.Interfaces.ServiceManagers;

namespace Garrirel.Integration.Core.ServiceManagers
{
    /// <summary>
    /// Entity Service Manager class. It owns the queue of synchronization messages, which the
    /// integration disposes when it shuts down.
    /// </summary>
    public sealed class EntityServiceManager : IEntityServiceManager
    {
        private readonly SynchronizationMessageRepository _synchronizationQueue = new SynchronizationMessageRepository();

        /// <summary>
        /// Internal, like the other managers; callers reach it through IEntityServiceManager.
        /// </summary>
        internal EntityServiceManager() { }

        /// <summary>The SynchronizationMessageRepository of this manager.</summary>
        public object SynchronizationQueue
        {
            get { return _synchronizationQueue; }
        }

        /// <summary></summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "Entity Service Manager";
        }
    }
}
