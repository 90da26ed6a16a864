namespace Garrirel.Integration.Framework.Interfaces
{
    /// <summary>
    /// The security context of the user of the host application.
    /// </summary>
    public interface IUserContext
    {
        /// <summary>
        /// Proxy managers drop their proxy when this name changes.
        /// </summary>
        string Username { get; set; }
    }
}
