/*
 * Moves 18.1.0 build 1601 to build 1621 of the same version, so only the build changes; no pre
 * script, main and post scripts run.
 */
using CoTaxProMaintain.My.Resources;
using DBMaintain;

namespace CoTaxProMaintain
{
    public class V1810ToV181a0: Step
    {

        internal V1810ToV181a0(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(18, 1, 0, 1601, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(18, 1, 0, 1621, engine.ProductInfo.Name), null, Resources.V1810ToV181a0, Resources.V1810ToV181a0_Post)
        {
        }
    }
}
