// Stand-in for FoxLearn.License's KeyManager (the library is not part of this repository). It
// makes no key: GenerateKey always answers false and leaves the key as it was.
namespace FoxLearn.License
{
    public class KeyManager
    {
        public KeyManager(string productId)
        {
        }

        public bool GenerateKey(KeyValuesClass keyValues, ref string productKey)
        {
            return false;
        }
    }
}
