using System.Drawing;

namespace Garrirel.Integration.Framework.Interfaces
{
    /// <summary>
    /// Gives the user context and the product's name and icon to the integration.
    /// </summary>
    public interface IUserContextProvider
    {
        IUserContext CurrentUserContext { get; set; }

        /// <summary>
        /// Also names the folder of the per-user configuration.
        /// </summary>
        string ProductName { get; }

        Icon ProductIcon { get; }
    }
}
