/*
 * Moves 15.3.2 build 1388 to 15.4.0 build 1421 for the engine's product; no pre script, main and
 * post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1532ToV1540: Step
    {
        internal V1532ToV1540(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(15, 3, 2, 1388, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(15, 4, 0, 1421, engine.ProductInfo.Name), null, Resources.V1532ToV1540, Resources.V1532ToV1540_Post)
        {
        }
    }
}
