using SOLRINEX.VeldaTro;
using CRMManager = SOLRINEX.CRMManager.CRMManager;

namespace VeldaTro.Tests
{
    /// <summary>
    /// CRM managers built as the program builds them: the CRM and its address saved in the
    /// QuoteWerks stand-in's settings and read back, then the user's credentials set.
    /// </summary>
    public static class CrmManagers
    {
        public static CRMManager Create(QuoteWerks.Application app, string crmName, string account, string account2, string user, string token)
        {
            VeldaTroSettings settings = new VeldaTroSettings(app) { CRMName = crmName, Account = account, Account2 = account2 };
            settings.Save();
            return new CRMManager(new VeldaTroSettings(app)) { DatabaseUser = user, APIToken = token };
        }
    }
}
