/*
 * Moves 17.1.0 build 1537 to 17.2.0 build 1555 for the engine's product; no pre script, main and
 * post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1710ToV1720: Step
    {
        internal V1710ToV1720(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(17, 1, 0, 1537, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(17, 2, 0, 1555, engine.ProductInfo.Name), null, Resources.V1710ToV1720, Resources.V1710ToV1720_Post)
        {
        }
    }
}
