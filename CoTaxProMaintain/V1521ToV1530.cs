/*
 * Moves 15.2.1 build 1370 to 15.3.0 build 1376 for the engine's product; no pre script, main and
 * post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1521ToV1530: Step
    {
        internal V1521ToV1530(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(15, 2, 1, 1370, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(15, 3, 0, 1376, engine.ProductInfo.Name), null, Resources.V1521ToV1530, Resources.V1521ToV1530_Post)
        {
        }
    }
}
