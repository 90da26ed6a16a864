/*
 * Moves 21.2.0 build 2742 to 22.0.0 build 3046 using the V2120ToV2200 main and post scripts; no
 * pre script runs for this step.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V2120Build2742ToV2200Build3046: Step
    {
        internal V2120Build2742ToV2200Build3046(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(21, 2, 0, 2742, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(22, 0, 0, 3046, engine.ProductInfo.Name), null, Resources.V2120ToV2200, Resources.V2120ToV2200_Post)
        {
        }
    }
}
