/*
 * Moves 23.3.0 build 3828 to 24.0.0 build 3953 using the V2330ToV2400 main and post scripts; no
 * pre script runs for this step.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V2330Build3828ToV2400Build3953: Step
    {
        internal V2330Build3828ToV2400Build3953(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(23, 3, 0, 3828, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(24, 0, 0, 3953, engine.ProductInfo.Name), null, Resources.V2330ToV2400, Resources.V2330ToV2400_Post)
        {
        }
    }
}
