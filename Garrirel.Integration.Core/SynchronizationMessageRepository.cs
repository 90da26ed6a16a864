using System;

namespace Garrirel.Integration.Core {
    /// <summary>
    /// The queue of entity synchronization messages. No caller puts a message in it, so disposing
    /// it has nothing to release.
    /// </summary>
    public sealed class SynchronizationMessageRepository : IDisposable {
        public void Dispose() {
        }
    }
}
