// Stand-in for QuoteWerks' Users object: the user logged in, from the data file's
// Users/@LoggedInUser.
namespace QuoteWerksStandIn
{
    public class Users : QuoteWerks._Users
    {
        public string LoggedInUser
        {
            get { return DataFile.Read(root => DataFile.Element(root, "Users", true).GetAttribute("LoggedInUser")); }
        }
    }
}
