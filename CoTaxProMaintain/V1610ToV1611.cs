/*
 * Moves 16.1.0 build 1435 to 16.1.1 build 1436 for the engine's product; no pre script, main and
 * post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1610ToV1611: Step
    {
        internal V1610ToV1611(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(16, 1, 0, 1435, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(16, 1, 1, 1436, engine.ProductInfo.Name), null, Resources.V1610ToV1611, Resources.V1610ToV1611_Post)
        {
        }
    }
}
