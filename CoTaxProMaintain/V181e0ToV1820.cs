/*
 * Moves 18.1.0 build 1654 to 18.2.0 build 1668, closing the run of build-only steps; no pre
 * script, main and post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V181e0ToV1820: Step
    {
        internal V181e0ToV1820(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(18, 1, 0, 1654, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(18, 2, 0, 1668, engine.ProductInfo.Name), null, Resources.V181e0ToV1820, Resources.V181e0ToV1820_Post)
        {
        }
    }
}
