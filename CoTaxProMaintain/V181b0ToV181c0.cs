/*
 * Moves 18.1.0 build 1632 to build 1644 of the same version, so only the build changes; no pre
 * script, main and post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V181b0ToV181c0: Step
    {
        internal V181b0ToV181c0(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(18, 1, 0, 1632, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(18, 1, 0, 1644, engine.ProductInfo.Name), null, Resources.V181b0ToV181c0, Resources.V181b0ToV181c0_Post)
        {
        }
    }
}
