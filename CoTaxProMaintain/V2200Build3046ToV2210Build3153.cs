using DBMaintain;

using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    /// <summary>
    /// Moves 22.0.0 build 3046 to 22.1.0 build 3153; no pre script, main and post scripts run.
    /// </summary>
    public class V2200Build3046ToV2210Build3153: Step
    {
        internal V2200Build3046ToV2210Build3153(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(22, 0, 0, 3046, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(22, 1, 0, 3153, engine.ProductInfo.Name), null, Resources.V2200ToV2210, Resources.V2200ToV2210_Post)
        {
        }
    }
}
