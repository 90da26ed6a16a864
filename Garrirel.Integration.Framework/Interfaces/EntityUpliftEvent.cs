/*
 * Handler signature for the two entity uplift events.
 */
using System;

using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Framework.Interfaces
{
    public delegate void EntityUpliftEvent(Object sender, EntityUpliftEventArguments e);
}
