/*
 * Moves 21.0.0 build 2552 to 21.1.0 build 2611 using the V2100ToV2110 main and post scripts; no
 * pre script runs for this step.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V2100Build2552ToV2110Build2611: Step
    {
        internal V2100Build2552ToV2110Build2611(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(21, 0, 0, 2552, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(21, 1, 0, 2611, engine.ProductInfo.Name), null, Resources.V2100ToV2110, Resources.V2100ToV2110_Post)
        {
        }
    }
}
