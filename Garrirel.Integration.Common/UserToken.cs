/*
 * User credential token carrying a user name, password and guest and integrated flags, all handled
 * by the base class.
 */
using Garrirel.Integration.Framework.Base;

namespace Garrirel.Integration.Common
{
    public class UserToken : UserTokenBase
    {
        #region Constructors

        public UserToken(string userName, string password, bool guest, bool integrated)
            : base(userName, password, guest, integrated)
        {
        }

        public UserToken()
            : base()
        {
        }

        #endregion

    }
}
