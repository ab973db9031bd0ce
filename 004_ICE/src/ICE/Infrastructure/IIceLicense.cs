/*
 * Performs a license check with no return value.
 */
namespace ICE.Infrastructure
{
    public interface IIceLicense
    {
        void CheckLicense();
    }
}
