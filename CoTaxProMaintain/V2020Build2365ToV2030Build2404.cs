/*
 * Moves 20.2.0 build 2365 to 20.3.0 build 2404 using the V2020ToV2030 main and post scripts; no
 * pre script runs for this step.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V2020Build2365ToV2030Build2404: Step
    {
        internal V2020Build2365ToV2030Build2404(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(20, 2, 0, 2365, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(20, 3, 0, 2404, engine.ProductInfo.Name), null, Resources.V2020ToV2030, Resources.V2020ToV2030_Post)
        {
        }
    }
}
