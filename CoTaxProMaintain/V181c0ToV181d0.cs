/*
 * Moves 18.1.0 build 1644 to build 1649 of the same version, so only the build changes; no pre
 * script, main and post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V181c0ToV181d0: Step
    {
        internal V181c0ToV181d0(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(18, 1, 0, 1644, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(18, 1, 0, 1649, engine.ProductInfo.Name), null, Resources.V181c0ToV181d0, Resources.V181c0ToV181d0_Post)
        {
        }
    }
}
