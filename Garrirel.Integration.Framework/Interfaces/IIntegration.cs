namespace Garrirel.Integration.Framework.Interfaces
{
    /// <summary>
    /// Marks the client integration entry point.
    /// </summary>
    public interface IIntegration
    {
    }
}
