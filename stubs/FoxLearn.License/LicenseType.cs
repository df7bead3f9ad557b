// Stand-in for FoxLearn.License's LicenseType (the library is not part of this repository).
namespace FoxLearn.License
{
    public enum LicenseType
    {
        Full,
        Trial
    }
}
