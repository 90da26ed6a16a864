/*
 * Moves 16.2.0 build 1454 to 16.3.0 build 1484 for the engine's product; no pre script, main and
 * post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1620ToV1630: Step
    {
        internal V1620ToV1630(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(16, 2, 0, 1454, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(16, 3, 0, 1484, engine.ProductInfo.Name), null, Resources.V1620ToV1630, Resources.V1620ToV1630_Post)
        {
        }
    }
}
