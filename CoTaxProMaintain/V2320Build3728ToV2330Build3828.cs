/*
 * Moves 23.2.0 build 3728 to 23.3.0 build 3828 using the V2320ToV2330 main and post scripts; no
 * pre script runs for this step.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V2320Build3728ToV2330Build3828: Step
    {
        internal V2320Build3728ToV2330Build3828(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(23, 2, 0, 3728, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(23, 3, 0, 3828, engine.ProductInfo.Name), null, Resources.V2320ToV2330, Resources.V2320ToV2330_Post)
        {
        }
    }
}
