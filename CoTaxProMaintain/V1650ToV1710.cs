/*
 * Moves 16.5.0 build 1511 to 17.1.0 build 1537 for the engine's product; no pre script, main and
 * post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1650ToV1710: Step
    {
        internal V1650ToV1710(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(16, 5, 0, 1511, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(17, 1, 0, 1537, engine.ProductInfo.Name), null, Resources.V1650ToV1710, Resources.V1650ToV1710_Post)
        {
        }
    }
}
