/*
 * Moves 20.0.0 build 2135 to 20.1.0 build 2234 using the V2001ToV2010 main and post scripts; no
 * pre script runs for this step.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V2000Build2135ToV2010Build2234: Step
    {
        internal V2000Build2135ToV2010Build2234(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(20, 0, 0, 2135, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(20, 1, 0, 2234, engine.ProductInfo.Name), null, Resources.V2001ToV2010, Resources.V2001ToV2010_Post)
        {
        }
    }
}
