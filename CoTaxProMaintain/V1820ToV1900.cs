/*
 * Moves 18.2.0 build 1668 to 19.0.0 build 1696 for the engine's product; no pre script, main and
 * post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1820ToV1900: Step
    {
        internal V1820ToV1900(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(18, 2, 0, 1668, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(19, 0, 0, 1696, engine.ProductInfo.Name), null, Resources.V1820ToV1900, Resources.V1820ToV1900_Post)
        {
        }
    }
}
