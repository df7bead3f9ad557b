// Stand-in for FoxLearn.License's Edition (the library is not part of this repository). Callers
// only cast their own edition number to it, so it names no member.
namespace FoxLearn.License
{
    public enum Edition
    {
    }
}
