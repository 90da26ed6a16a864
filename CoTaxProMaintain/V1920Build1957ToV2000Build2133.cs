/*
 * Moves 19.2.0 build 1957 to 20.0.0 build 2133 using the V1921ToV2000 main and post scripts; no
 * pre script runs for this step.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1920Build1957ToV2000Build2133: Step
    {
        internal V1920Build1957ToV2000Build2133(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(19, 2, 0, 1957, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(20, 0, 0, 2133, engine.ProductInfo.Name), null, Resources.V1921ToV2000, Resources.V1921ToV2000_Post)
        {
        }
    }
}
