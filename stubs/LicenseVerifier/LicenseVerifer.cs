// Stand-in for the maker's licence verifier, which cannot be had here. It always refuses:
// no licence file passes it, so a model with a licence path is refused by Initialize.
namespace Talratix.Common.LicenseVerifier
{
    public class LicenseVerifer
    {
        public LicenseVerifer(string licensePath)
        {
        }

        public bool Verify(string productId, string version, string baseKey)
        {
            return false;
        }
    }
}
