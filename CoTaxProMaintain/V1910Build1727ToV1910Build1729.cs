/*
 * Moves 19.1.0 build 1727 to build 1729 of the same version using the V1911ToV1912 main and post
 * scripts; no pre script runs.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1910Build1727ToV1910Build1729: Step
    {
        internal V1910Build1727ToV1910Build1729(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(19, 1, 0, 1727, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(19, 1, 0, 1729, engine.ProductInfo.Name), null, Resources.V1911ToV1912, Resources.V1911ToV1912_Post)
        {
        }
    }
}
