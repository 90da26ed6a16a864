/*
 * Moves 15.2.0 build 1367 to 15.2.1 build 1370 for the engine's product; no pre script, main and
 * post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1520ToV1521: Step
    {
        internal V1520ToV1521(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(15, 2, 0, 1367, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(15, 2, 1, 1370, engine.ProductInfo.Name), null, Resources.V1520ToV1521, Resources.V1520ToV1521_Post)
        {
        }
    }
}
