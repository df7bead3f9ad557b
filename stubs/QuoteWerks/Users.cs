// Stand-in for QuoteWerks' Users object: the user logged in, from the data file's
// Users/@LoggedInUser, and each user's master rights, from Users/User[@Name]/@MasterRights.
using System.Linq;
using System.Xml;

namespace QuoteWerksStandIn
{
    public class Users : QuoteWerks._Users
    {
        public string LoggedInUser
        {
            get { return DataFile.Read(root => DataFile.Element(root, "Users", true).GetAttribute("LoggedInUser")); }
        }

        public bool UserHasMasterRights(string sUserName)
        {
            return DataFile.Read(root => root.SelectNodes("Users/User").Cast<XmlElement>().Any(user => user.GetAttribute("Name") == sUserName && user.GetAttribute("MasterRights") == "true"));
        }
    }
}
