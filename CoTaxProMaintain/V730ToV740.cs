/*
 * Moves 7.3.0 build 1099 to 7.4.0 build 1123 for the engine's product; no pre script, main and
 * post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V730ToV740: Step
    {
        internal V730ToV740(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(7, 3, 0, 1099, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(7, 4, 0, 1123, engine.ProductInfo.Name), null, Resources.V730ToV740, Resources.V730ToV740_Post)
        {
        }
    }
}
