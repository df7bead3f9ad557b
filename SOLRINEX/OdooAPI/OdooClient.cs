/*
 * Builds the RpcConnection from the server address, database, user and API key, and logs in during
 * construction. The other API classes can then reuse that connection. ConnectionOK records whether
 * the login produced a positive user id. The remaining methods run small queries over users,
 * states, companies and model fields through that same connection, and the count of active
 * internal users is cached in UserCount.
 */
using System.Linq;
using System.Collections.Generic;
using SOLRINEX.XMLRPCV2.Concrete;

namespace SOLRINEX.OdooAPI
{
    public class OdooClient
    {
        private string _serverURL;
        private string _dbName;
        private string _dbUser;
        private string _APIKey;
        public RpcConnection RpcConnection { get; set; }
        public bool ConnectionOK { get; set; }
        public int UserCount { get; set; }
        public OdooClient(string serverURL, string dbName, string dbUser, string APIKey)
        {
            _serverURL = serverURL;
            _dbName = dbName;
            _dbUser = dbUser;
            _APIKey = APIKey;
            // ImmediateLogin asks for the login inside the constructor, which is why UserID can be
            // read straight after to set ConnectionOK.
            RpcConnection = new RpcConnection(new RpcConnectionSetting
            {
                ServerUrl = _serverURL,
                DbName = _dbName,
                DbUser = _dbUser,
                DbPassword = _APIKey,
                ImmediateLogin = true,
                ServerCertificateValidation = true
            });
            ConnectionOK = RpcConnection.UserID > 0;
        }
        public int GetUserCount()
        {
            // Gets the user count for validating a connection
            if (UserCount == 0)
            {
                RpcContext context = new RpcContext(this.RpcConnection, "res.users");
                // Counts users whose state is active and whose share is not "true". The query runs
                // only while UserCount is still 0, so a real count of zero is queried again on
                // each call.
                context.RpcFilter.And().Equal("state", "active").NotEqual("share", "true");
                UserCount = context.Execute().ToList().Count;
            }
            return UserCount;
        }
        public List<RpcRecord> GetAllUsers()
        {
            // Gets all active internal users from backend
            RpcContext context = new RpcContext(this.RpcConnection, "res.users");
            context.RpcFilter.And().Equal("state", "active").NotEqual("share", "true");
            // Refreshes the cached count as a side effect, so a later GetUserCount returns this
            // value without querying.
            UserCount = context.Execute().ToList().Count;
            return context.Execute().ToList();
        }
        public string GetStateCode(int StateId)
        {
            RpcContext context = new RpcContext(this.RpcConnection, "res.country.state");
            context.RpcFilter.Equal("id", StateId);
            // No state with this id gives an empty code.
            return context.Execute().ToList().FirstOrDefault()?.GetField("code", null).Value.ToString() ?? "";
        }
        public int GetCurrentUser()
        {
            // The id set by the login; it is the same value ConnectionOK was tested against.
            return this.RpcConnection.UserID;
        }
        public List<RpcRecord> GetCompanies()
        {

            RpcContext context = new RpcContext(this.RpcConnection, "res.company");
            return context.Execute().ToList();
        }
        public List<RpcField> GetFields(string Model)
        {
            // This gets the Model fields
            RpcContext context = new RpcContext(this.RpcConnection, Model);
            // Gives the field definitions of whatever model name is passed, read through the
            // model's context and not from a record.
            return context.GetFields();
        }
    }

}
