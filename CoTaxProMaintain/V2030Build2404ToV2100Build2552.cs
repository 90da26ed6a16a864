/*
 * Moves 20.3.0 build 2404 to 21.0.0 build 2552 using the V2030ToV2100 main and post scripts; no
 * pre script runs for this step.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V2030Build2404ToV2100Build2552: Step
    {
        internal V2030Build2404ToV2100Build2552(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(20, 3, 0, 2404, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(21, 0, 0, 2552, engine.ProductInfo.Name), null, Resources.V2030ToV2100, Resources.V2030ToV2100_Post)
        {
        }
    }
}
