/*
 * Moves 22.3.0 build 3256 to 22.4.0 build 3344 using the V2230ToV2240 main and post scripts; no
 * pre script runs for this step.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V2230Build3256ToV2240Build3344: Step
    {
        internal V2230Build3256ToV2240Build3344(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(22, 3, 0, 3256, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(22, 4, 0, 3344, engine.ProductInfo.Name), null, Resources.V2230ToV2240, Resources.V2230ToV2240_Post)
        {
        }
    }
}
