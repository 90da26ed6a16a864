/*
 * Moves 16.3.0 build 1484 to 16.4.0 build 1510 for the engine's product; no pre script, main and
 * post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1630ToV1640: Step
    {
        internal V1630ToV1640(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(16, 3, 0, 1484, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(16, 4, 0, 1510, engine.ProductInfo.Name), null, Resources.V1630ToV1640, Resources.V1630ToV1640_Post)
        {
        }
    }
}
