/*
 * Moves 17.3.0 build 1573 to 18.1.0 build 1592 for the engine's product; no pre script, main and
 * post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1730ToV1810: Step
    {
        internal V1730ToV1810(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(17, 3, 0, 1573, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(18, 1, 0, 1592, engine.ProductInfo.Name), null, Resources.V1730ToV1810, Resources.V1730ToV1810_Post)
        {
        }
    }
}
