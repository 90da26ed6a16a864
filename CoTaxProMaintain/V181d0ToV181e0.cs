/*
 * Moves 18.1.0 build 1649 to build 1654 of the same version, so only the build changes; no pre
 * script, main and post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V181d0ToV181e0: Step
    {
        internal V181d0ToV181e0(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(18, 1, 0, 1649, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(18, 1, 0, 1654, engine.ProductInfo.Name), null, Resources.V181d0ToV181e0, Resources.V181d0ToV181e0_Post)
        {
        }
    }
}
