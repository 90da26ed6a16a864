using System;
using System.Collections.Generic;

using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Core {
    /// <summary>
    /// The queue of entity synchronization messages waiting to be sent. Disposing it drops the
    /// messages still waiting.
    /// </summary>
    public sealed class SynchronizationMessageRepository : IDisposable {
        private readonly Queue<MessageBase> _messages = new Queue<MessageBase>();

        public void Dispose() {
            lock (_messages) {
                _messages.Clear();
            }
        }
    }
}
