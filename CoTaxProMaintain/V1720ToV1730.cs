/*
 * Moves 17.2.0 build 1555 to 17.3.0 build 1573 for the engine's product; no pre script, main and
 * post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1720ToV1730: Step
    {
        internal V1720ToV1730(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(17, 2, 0, 1555, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(17, 3, 0, 1573, engine.ProductInfo.Name), null, Resources.V1720ToV1730, Resources.V1720ToV1730_Post)
        {
        }
    }
}
