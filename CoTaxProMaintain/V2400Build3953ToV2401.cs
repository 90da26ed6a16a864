/*
 * Moves 24.0.0 build 3953 to a target read from the engine's file version: major, minor, patch 0,
 * and the file private part as build. For example, 24.0.x.4012 gives 24.0.0 build 4012.
 */
using System;
using DBMaintain;
using CoTaxProMaintain.My.Resources;

namespace CoTaxProMaintain
{
    public class V2400Build3953ToV2401: Step
    {
        internal V2400Build3953ToV2401(IProductEngine engine): base(engine.MaintainEngine.CreateVersion(24, 0, 0, 3953, engine.ProductInfo.Name), engine.MaintainEngine.CreateVersion(engine.FileVersionInfo.FileMajorPart, engine.FileVersionInfo.FileMinorPart, 0, engine.FileVersionInfo.FilePrivatePart, engine.ProductInfo.Name), null, Resources.V2400ToV2401, Resources.V2400ToV2401_Post)
        {
            // Any file version other than 24.0 throws, so 24.1 fails here. Both versions are
            // already built by the base constructor before this check runs.
            if (!(engine.FileVersionInfo.FileMajorPart ==24 & engine.FileVersionInfo.FileMinorPart ==0))
            {
                throw new InvalidOperationException($"The CoTaxProMaintain.dll has Not been versioned correctly: Major = {engine.FileVersionInfo.FileMajorPart}, Minor = {engine.FileVersionInfo.FileMinorPart}");
            }
        }
    }
}
