/*
 * Moves 23.1.0 build 3652 to 23.2.0 build 3728 using the V2310ToV2320 main and post scripts; no
 * pre script runs for this step.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V2310Build3652ToV2320Build3728: Step
    {
        internal V2310Build3652ToV2320Build3728(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(23, 1, 0, 3652, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(23, 2, 0, 3728, engine.ProductInfo.Name), null, Resources.V2310ToV2320, Resources.V2310ToV2320_Post)
        {
        }
    }
}
