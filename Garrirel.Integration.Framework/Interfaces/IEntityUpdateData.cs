namespace Garrirel.Integration.Framework.Interfaces
{
    /// <summary>
    /// Marks a message carrying an entity update.
    /// </summary>
    public interface IEntityUpdateData
    {
    }
}
