/*
 * Reads the .NET Framework 4.x release number from the 32-bit view of the local machine registry
 * and turns it into a pass/fail result with a version label. DotNetVersionOK opens the key and
 * passes the Release value to CheckFor45PlusVersion. A missing key or value yields a failed result
 * with a message instead of a version.
 */
using Microsoft.Win32;

namespace SOLRINEX.VeldaTro
{
   /// <summary>
   /// DotNetVersion holds either a version label or an explanatory message, so callers should not
   /// parse it as a number.
   /// </summary>
   public class DotNetCheckResult
   {
        public bool DotNetOK { get; set; }

        public string DotNetVersion { get; set; }

        public DotNetCheckResult(bool dotNetOK, string dotNetVersion)
        {
            DotNetOK = dotNetOK;
            DotNetVersion = dotNetVersion;
        }
    }
    public class GetDotNetVersion
    {
        public static DotNetCheckResult DotNetVersionOK() 
        {
            const string subkey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\";

            // OpenSubKey returns null when the key is absent, which the next check handles; the
            // using block disposes the key on every return path.
            using (var ndpKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(subkey))
            {
                if (ndpKey != null && ndpKey.GetValue("Release") != null)
                {
                    // Release is expected as a DWORD, which boxes to int and satisfies this
                    // unboxing cast.
                    return CheckFor45PlusVersion((int)ndpKey.GetValue("Release"));
                }
                else
                {
                    return new DotNetCheckResult(false, "No version 4.5 or later detected");
                }
            }
        }

        // Checking the version using >= will enable forward compatibility. 
        static DotNetCheckResult CheckFor45PlusVersion(int releaseKey)
        {
            // Thresholds run from highest to lowest, so the first match wins and each check needs
            // only a lower bound. For example, 461900 fails 528040, passes 461808 and reports
            // "4.7.2" with DotNetOK false.
            if (releaseKey >= 528040)
                return new DotNetCheckResult(true, "4.8 or later");
            if (releaseKey >= 461808)
                return new DotNetCheckResult(false, "4.7.2");
            if (releaseKey >= 461308)
                return new DotNetCheckResult(false, "4.7.1"); 
            if (releaseKey >= 460798)
                return new DotNetCheckResult(false, "4.7");
            if (releaseKey >= 394802)
                return new DotNetCheckResult(false, "4.6.2");
            if (releaseKey >= 394254)
                return new DotNetCheckResult(false, "4.6.1");
            if (releaseKey >= 393295)
                return new DotNetCheckResult(false, "4.6");
            if ((releaseKey >= 379893))
                return new DotNetCheckResult(false, "4.5.2");
            if ((releaseKey >= 378675))
                return new DotNetCheckResult(false, "4.5.1");
            // Values below 378389 fall through to the final failure result.
            if ((releaseKey >= 378389))
                return new DotNetCheckResult(false, "4.5");
            // This code should never execute. A non-null release key should mean
            // that 4.5 or later is installed.
            return new  DotNetCheckResult(false,"No 4.5 or later version detected");
        }
    }
}
