/*
 * Moves 19.1.0 build 1719 to build 1727 of the same version using the V1910ToV1911 main and post
 * scripts; no pre script runs.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1910Build1719ToV1910Build1727: Step
    {
        internal V1910Build1719ToV1910Build1727(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(19, 1, 0, 1719, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(19, 1, 0, 1727, engine.ProductInfo.Name), null, Resources.V1910ToV1911, Resources.V1910ToV1911_Post)
        {
        }
    }
}
