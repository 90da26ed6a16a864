namespace Garrirel.Integration.Framework
{
    /// <summary>
    /// None is zero, so an unset EncryptionOption field means no encryption.
    /// </summary>
    public enum EncryptionOption
    {
        None = 0, 
        RSAEncryption,
        /// <summary>
        /// A username token is sent with each request.
        /// </summary>
        Username,
        /// <summary>
        /// A token is fetched from the security token service first.
        /// </summary>
        TokenService
    }

    /// <summary>
    /// None is zero, so an unset option means no signature.
    /// </summary>
    public enum MessageSignatureOption
    {
        None = 0,
        UsernameToken,
        DerivedSecurityContextToken
    }


}
