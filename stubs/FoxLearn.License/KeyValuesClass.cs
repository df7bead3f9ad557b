// Stand-in for FoxLearn.License's KeyValuesClass (the library is not part of this repository):
// the values a key would be made from.
using System;

namespace FoxLearn.License
{
    public class KeyValuesClass
    {
        public LicenseType Type { get; set; }

        public byte Header { get; set; }

        public byte Footer { get; set; }

        public byte ProductCode { get; set; }

        public Edition Edition { get; set; }

        public byte Version { get; set; }

        public DateTime Expiration { get; set; }
    }
}
