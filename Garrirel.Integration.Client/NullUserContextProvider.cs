using System;

namespace Garrirel.Integration.Client
{
    /// <summary>
    /// For passing to views that wish to act as if they are in a host application
    /// but instead must receive a null user context (i.e. as if it were being 
    /// called outside of a parent UserInterfaceBlock)
    /// </summary>
    public class NullUserContextProvider:UserContextProvider
    {
        /// <summary>
        /// Constructor, initializes the usercontext to a new user context.
        /// </summary>
        public NullUserContextProvider() : base()
        {
        }

        public override Garrirel.Integration.Framework.Interfaces.IUserContext CurrentUserContext
        {
            get
            {
                // Always null. The UserContext made by the base constructor is never returned.
                return null;
            }
            set
            {
                // Every assignment throws, even null, so a real context can never be put into this
                // provider.
                throw new Exception("Cannot set the CurrentUserContext on a NullUserContextProvider");
            }

        }
    }
}
