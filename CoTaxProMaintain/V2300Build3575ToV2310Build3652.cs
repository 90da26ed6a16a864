/*
 * Moves 23.0.0 build 3575 to 23.1.0 build 3652 using the V2300ToV2310 main and post scripts; no
 * pre script runs for this step.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V2300Build3575ToV2310Build3652: Step
    {
        internal V2300Build3575ToV2310Build3652(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(23, 0, 0, 3575, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(23, 1, 0, 3652, engine.ProductInfo.Name), null, Resources.V2300ToV2310, Resources.V2300ToV2310_Post)
        {
        }
    }
}
