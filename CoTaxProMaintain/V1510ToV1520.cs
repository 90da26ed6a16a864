/*
 * Moves 15.1.0 build 1336 to 15.2.0 build 1367 for the engine's product; no pre script, main and
 * post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1510ToV1520: Step
    {
        internal V1510ToV1520(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(15, 1, 0, 1336, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(15, 2, 0, 1367, engine.ProductInfo.Name), null, Resources.V1510ToV1520, Resources.V1510ToV1520_Post)
        {
        }
    }
}
