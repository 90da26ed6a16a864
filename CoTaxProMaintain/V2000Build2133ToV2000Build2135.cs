/*
 * Moves 20.0.0 build 2133 to build 2135 of the same version using the V2000ToV2001 main and post
 * scripts; no pre script runs.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V2000Build2133ToV2000Build2135: Step
    {
        internal V2000Build2133ToV2000Build2135(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(20, 0, 0, 2133, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(20, 0, 0, 2135, engine.ProductInfo.Name), null, Resources.V2000ToV2001, Resources.V2000ToV2001_Post)
        {
        }
    }
}
