using Garrirel.Integration.Framework.Interfaces;

namespace Garrirel.Integration.Client
{
    /// <summary>
    /// Base UserContext class based on IUserContext
    /// </summary>
    public class UserContext: IUserContext
    {
        protected string _Username;

        public UserContext()
        {
        }
        /// <summary>
        /// The name is stored as given and may be null. The parameterless constructor also leaves
        /// it null.
        /// </summary>
        public UserContext(string userName)
        {
            _Username = userName;
        }
        /// <summary>
        /// A username representing the security context for the user.
        /// </summary>
        public string Username
        {
            get { return _Username; }
            // No check is made, so a null or empty name is kept as is.
            set { _Username = value; }
        }




    }
}
