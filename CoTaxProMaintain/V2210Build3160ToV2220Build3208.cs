/*
 * Moves 22.1.0 build 3160 to 22.2.0 build 3208 using the V2211ToV2220 main and post scripts; no
 * pre script runs for this step.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V2210Build3160ToV2220Build3208: Step
    {
        internal V2210Build3160ToV2220Build3208(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(22, 1, 0, 3160, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(22, 2, 0, 3208, engine.ProductInfo.Name), null, Resources.V2211ToV2220, Resources.V2211ToV2220_Post)
        {
        }
    }
}
