// Stand-in for the licensing library's TLLInterface. It finds no licence on this machine
// (MyLicense is null) and refuses every key; there is no key that passes it.
namespace TreeksLicensingLibrary2.EasyIntegration
{
    public sealed class TLLLicense
    {
        public bool IsDemo { get; private set; }
    }

    public sealed class TLLInterface
    {
        public TLLInterface(byte[] publicKey, string productId)
        {
        }

        public TLLLicense MyLicense
        {
            get { return null; }
        }

        public bool ActivateKey(string key)
        {
            return false;
        }
    }
}
