/*
 * Moves 18.1.0 build 1621 to build 1632 of the same version, so only the build changes; no pre
 * script, main and post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V181a0ToV181b0: Step
    {
        internal V181a0ToV181b0(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(18, 1, 0, 1621, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(18, 1, 0, 1632, engine.ProductInfo.Name), null, Resources.V181a0ToV181b0, Resources.V181a0ToV181b0_Post)
        {
        }
    }
}
