/*
 * Moves 21.1.0 build 2611 to 21.2.0 build 2742 using the V2110ToV2120 main and post scripts; no
 * pre script runs for this step.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V2110Build2611ToV2120Build2742: Step
    {
        internal V2110Build2611ToV2120Build2742(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(21, 1, 0, 2611, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(21, 2, 0, 2742, engine.ProductInfo.Name), null, Resources.V2110ToV2120, Resources.V2110ToV2120_Post)
        {
        }
    }
}
