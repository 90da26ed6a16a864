/*
 * Contract for checking authentication against a provider and accepting a user token.
 */
using Garrirel.Integration.Framework.Base;

namespace Garrirel.Integration.Framework.Interfaces
{
    public interface IAuthenticate
    {
        bool Authenticated(AuthenticationProviderBase authentication);

        void SetCredentials(UserTokenBase userToken);
    }
}
