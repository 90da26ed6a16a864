using System.Drawing;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Localization;


namespace Garrirel.Integration.Client
{
    /// <summary>
    /// This class provides UserContext and application environment (Product icon and name) information to the Host 
    /// MainWindowForm and client userinterface. This clas is intended to be inherited and using its base functionality and
    /// View model definitions.
    /// </summary>  
    public abstract class UserContextProvider:IUserContextProvider
    {
        /// <summary>
        /// The user context for the client application
        /// </summary>
        protected IUserContext _currentUserContext;

        /// <summary>
        /// The name of the product, to be used in the application environment header.
        /// </summary>
        protected string _productname;

        /// <summary>
        /// The product icon to be used in the application envirionment header.
        /// </summary>
        protected Icon _productIcon;
        
        
        /// <summary>
        /// The constuctor of the UserContextProvider
        /// </summary>
        public UserContextProvider()
        {
            // Every provider starts with a non-null context unless a subclass overrides
            // CurrentUserContext.
            _currentUserContext = new UserContext();
        }

        /// <summary>
        /// Gets the current usercontext. Defaults to a new UserContext.
        /// </summary>
        public virtual IUserContext CurrentUserContext
        {
            get { return _currentUserContext; }
            set { _currentUserContext = value; }
        }


        public virtual string ProductName
        {
            get 
            {
                // Null and empty names both read back as "DefaultProduct". A whitespace-only name
                // is returned as it was set.
                if (_productname == null || _productname == string.Empty)
                    return "DefaultProduct";

                    return _productname; 
            }
            
            // Assigning null or empty restores the default name on the next read.
            set { _productname = value; }
        }

   

        public virtual Icon ProductIcon
        {
            get 
            {
                if (_productIcon != null)
                    return _productIcon;

                // The field stays null here, so the resource lookup runs on every read until an
                // icon is assigned.
                return Resources.GetIcon("Integration");
            }
            set { _productIcon = value; }
        }
    }
}
