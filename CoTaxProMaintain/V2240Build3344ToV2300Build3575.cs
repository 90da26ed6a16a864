/*
 * Moves 22.4.0 build 3344 to 23.0.0 build 3575 using the V2240ToV2300 main and post scripts; no
 * pre script runs for this step.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V2240Build3344ToV2300Build3575: Step
    {
        internal V2240Build3344ToV2300Build3575(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(22, 4, 0, 3344, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(23, 0, 0, 3575, engine.ProductInfo.Name), null, Resources.V2240ToV2300, Resources.V2240ToV2300_Post)
        {
        }
    }
}
