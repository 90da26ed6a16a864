/*
 * Moves 15.4.0 build 1421 to 16.1.0 build 1435 for the engine's product; no pre script, main and
 * post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1540ToV1610: Step
    {
        internal V1540ToV1610(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(15, 4, 0, 1421, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(16, 1, 0, 1435, engine.ProductInfo.Name), null, Resources.V1540ToV1610, Resources.V1540ToV1610_Post)
        {
        }
    }
}
