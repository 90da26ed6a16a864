/*
 * Moves 19.0.0 build 1695 to 19.1.0 build 1719 for the engine's product; no pre script, main and
 * post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1900ToV1910: Step
    {
        internal V1900ToV1910(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(19, 0, 0, 1695, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(19, 1, 0, 1719, engine.ProductInfo.Name), null, Resources.V1900ToV1910, Resources.V1900ToV1910_Post)
        {
        }
    }
}
