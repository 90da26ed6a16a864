/*
 * Moves 15.3.0 build 1376 to 15.3.1 build 1385 for the engine's product; no pre script, main and
 * post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1530ToV1531: Step
    {
        internal V1530ToV1531(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(15, 3, 0, 1376, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(15, 3, 1, 1385, engine.ProductInfo.Name), null, Resources.V1530ToV1531, Resources.V1530ToV1531_Post)
        {
        }
    }
}
