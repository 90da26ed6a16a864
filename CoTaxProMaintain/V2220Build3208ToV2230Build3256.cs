/*
 * Moves 22.2.0 build 3208 to 22.3.0 build 3256 using the V2220ToV2230 main and post scripts; no
 * pre script runs for this step.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V2220Build3208ToV2230Build3256: Step
    {
        internal V2220Build3208ToV2230Build3256(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(22, 2, 0, 3208, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(22, 3, 0, 3256, engine.ProductInfo.Name), null, Resources.V2220ToV2230, Resources.V2220ToV2230_Post)
        {
        }
    }
}
