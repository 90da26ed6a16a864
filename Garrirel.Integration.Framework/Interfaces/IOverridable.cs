namespace Garrirel.Integration.Framework.Interfaces
{
    /// <summary>
    /// A configuration setting that a level of the configuration cascade may override.
    /// </summary>
    public interface IOverridable
    {
        bool IsOverriding { get; set; }
        bool AllowOverride { get; set; }
        bool CanOverride { get; }
    }
}
