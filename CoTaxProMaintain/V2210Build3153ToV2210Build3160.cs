/*
 * Moves 22.1.0 build 3153 to build 3160 of the same version using the V2210ToV2211 main and post
 * scripts; no pre script runs.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V2210Build3153ToV2210Build3160: Step
    {
        internal V2210Build3153ToV2210Build3160(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(22, 1, 0, 3153, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(22, 1, 0, 3160, engine.ProductInfo.Name), null, Resources.V2210ToV2211, Resources.V2210ToV2211_Post)
        {
        }
    }
}
