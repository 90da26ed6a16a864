/*
 * Moves 15.3.1 build 1385 to 15.3.2 build 1388 for the engine's product; no pre script, main and
 * post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1531ToV1532: Step
    {
        internal V1531ToV1532(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(15, 3, 1, 1385, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(15, 3, 2, 1388, engine.ProductInfo.Name), null, Resources.V1531ToV1532, Resources.V1531ToV1532_Post)
        {
        }
    }
}
