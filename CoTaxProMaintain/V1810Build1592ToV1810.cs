/*
 * Keeps version 18.1.0 but moves the build from 1592 to 1601, so only the build number differs; no
 * pre script, main and post scripts run.
 */
using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V1810Build1592ToV1810: Step
    {
        internal V1810Build1592ToV1810(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(18, 1, 0, 1592, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(18, 1, 0, 1601, engine.ProductInfo.Name), null, Resources.V1810Build1592ToV1810, Resources.V1810Build1592ToV1810_Post)
        {
        }
    }
}
