/*
 * Moves 19.2.0 build 1955 to build 1957 of the same version using the V1920ToV1921 main and post
 * scripts; no pre script runs.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1920Build1955ToV1920Build1957: Step
    {
        internal V1920Build1955ToV1920Build1957(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(19, 2, 0, 1955, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(19, 2, 0, 1957, engine.ProductInfo.Name), null, Resources.V1920ToV1921, Resources.V1920ToV1921_Post)
        {
        }
    }
}
