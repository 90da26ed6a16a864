/*
 * Moves 20.1.0 build 2234 to 20.2.0 build 2365 using the V2010ToV2020 main and post scripts; no
 * pre script runs for this step.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V2010Build2234ToV2020Build2365: Step
    {
        internal V2010Build2234ToV2020Build2365(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(20, 1, 0, 2234, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(20, 2, 0, 2365, engine.ProductInfo.Name), null, Resources.V2010ToV2020, Resources.V2010ToV2020_Post)
        {
        }
    }
}
