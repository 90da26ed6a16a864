/*
 * Holds a user name, a password and guest and integrated Windows flags; the guest flag hides the
 * stored name and password from readers.
 */
namespace Garrirel.Integration.Framework.Base
{
    /// <summary>
    /// Class for holding user credentials for sending across the wire
    /// </summary>
    /// <remarks>
    /// Always remember to use encrypted connection if sending
    /// this class instance across a live network
    /// </remarks>
    public abstract class UserTokenBase
    {
        #region Variables
        protected bool _guest;
        protected bool _integrated;
        protected string _userName = "";
        protected string _password = "";
        #endregion

        #region Constructors
        protected UserTokenBase(string userName, string password, bool guest, bool integrated)
		{
			_userName = userName;
            _password = password;
            _guest = guest;
            _integrated = integrated;
		}

        protected UserTokenBase() 
        {
            // A token built with no arguments is a guest with an empty name and password; the
            // other constructor stores its arguments as given.
            _guest = true; 
        }
        #endregion



        #region Properties
        public virtual string UserName
        {
            get
            {
                // For a guest both getters return null while the setters still store values, so
                // clearing IsGuest later exposes whatever was set in the meantime.
                if (_guest) return null;
                return _userName;
            }
            set { _userName = value; }
        }
        public virtual string Password
        {
            get
            {
                if (_guest) return null;
                return _password;
            }
            set { _password = value; }
        }

        public virtual bool IsGuest
        {
            get { return _guest; }
            set { _guest = value; }
        }

        public virtual bool IntegratedWindowsUser
        {
            get { return _integrated; }
            set { _integrated = value; }
        }
        #endregion
    }
}
