/*
 * Defines an upgrade step from version 23.2.0 build 3728 to the version read from the product
 * file's major, minor and private parts, handing the Step base two resources.
 */
namespace CoTaxProMaintain
{
    using DBMaintain;
    
    public class V2320Build3728ToV2330 : Step
    {
        internal V2320Build3728ToV2330(IProductEngine engine)
            : base(engine.MaintainEngine.CreateVersion(23,2,0,3728, engine.ProductInfo.Name),
                   engine.MaintainEngine.CreateVersion(engine.FileVersionInfo.FileMajorPart, engine.FileVersionInfo.FileMinorPart, 0, engine.FileVersionInfo.FilePrivatePart, engine.ProductInfo.Name) ,
                   null,
                   My.Resources.Resources.V2320ToV2330,
                   My.Resources.Resources.V2320ToV2330_Post)
        {
            // The target version comes from the file version, so a file versioned 23.4 throws here
            // rather than yielding a step that targets 23.4.
            if (engine.FileVersionInfo.FileMajorPart !=  23 || engine.FileVersionInfo.FileMinorPart != 3)
                throw new System.InvalidOperationException(string.Format("The CoTaxProMaintain.dll has Not been versioned correctly: Major = {0}, Minor = {1}", engine.FileVersionInfo.FileMajorPart, engine.FileVersionInfo.FileMinorPart));
        }
    }
}
