/*
 * Moves 16.1.1 build 1436 to 16.2.0 build 1454 for the engine's product; no pre script, main and
 * post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1611ToV1620: Step
    {
        internal V1611ToV1620(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(16, 1, 1, 1436, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(16, 2, 0, 1454, engine.ProductInfo.Name), null, Resources.V1611ToV1620, Resources.V1611ToV1620_Post)
        {
        }
    }
}
