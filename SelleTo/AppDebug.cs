using System.IO;
using System.Windows.Forms;

namespace SelleTo
{
    public class AppDebug
    {
        public static void Write(string debugline)
        {
	        StreamWriter debug;
	        // Each call opens Debug.txt in the startup folder for appending, creating it if
	        // absent, and closes it again.
	        debug = File.AppendText(Application.StartupPath + "\\" + "Debug.txt");
	        debug.WriteLine(debugline);
	        debug.Flush();
	        debug.Close();
	        debug.Dispose();
	        debug = null;
        }

        public static bool DebugMode(QuoteWerks.Application QWApp, string ProductName)
        {
	        // Only the exact string "true" turns debug mode on, so "True" or any other stored
	        // value returns false.
	        if (QWApp.SystemSettingRead(ProductName, "DebugMode") == "true")
	        {
		        return true;
	        }
	        else
	        {
		        return false;
	        }
        }
    }
}
