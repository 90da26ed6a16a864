namespace Garrirel.Integration.Framework.Interfaces
{
    /// <summary>
    /// Marks a message carrying a list of entities to uplift.
    /// </summary>
    public interface IEntityUpliftData
    {
    }
}
