/*
 * Computes a password hash string, and verifies a password against such a string.
 */
namespace ICE.Infrastructure.Crypto
{
    public interface IPasswordCryptoService
    {
        string Compute(string password);
        bool Verify(string password, string passwordHashString);
    }
}
