/*
 * Moves 16.4.0 build 1510 to 16.5.0 build 1511 for the engine's product; no pre script, main and
 * post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1640ToV1650: Step
    {
        internal V1640ToV1650(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(16, 4, 0, 1510, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(16, 5, 0, 1511, engine.ProductInfo.Name), null, Resources.V1640ToV1650, Resources.V1640ToV1650_Post)
        {
        }
    }
}
