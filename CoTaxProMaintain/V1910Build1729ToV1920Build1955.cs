/*
 * Moves 19.1.0 build 1729 to 19.2.0 build 1955 using the V1912ToV1920 main and post scripts; no
 * pre script runs for this step.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1910Build1729ToV1920Build1955: Step
    {
        internal V1910Build1729ToV1920Build1955(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(19, 1, 0, 1729, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(19, 2, 0, 1955, engine.ProductInfo.Name), null, Resources.V1912ToV1920, Resources.V1912ToV1920_Post)
        {
        }
    }
}
