using System.Collections.Generic;

namespace SOLRINEX.XMLRPCV2.Concrete
{
    /// <summary>
    /// A logged-in session with Odoo's external API: /xmlrpc/2/common for the login and
    /// /xmlrpc/2/object for every call on a model.
    /// </summary>
    public class RpcConnection
    {
        private RpcConnectionSetting _setting;

        // The id of the logged-in user; 0 until logged in or when Odoo refused the login.
        public int UserID { get; private set; }

        public RpcConnection(RpcConnectionSetting setting)
        {
            _setting = setting;
            if (_setting.ImmediateLogin)
                Login();
        }

        private void Login()
        {
            // Odoo answers the user id, or false when the user or API key is wrong.
            var result = XmlRpcClient.Call(Url("common"), "authenticate", _setting.ServerCertificateValidation,
                _setting.DbName, _setting.DbUser, _setting.DbPassword, new Dictionary<string, object>());
            UserID = result is int ? (int)result : 0;
        }

        /// <summary>
        /// Runs a method of a model through execute_kw as the logged-in user.
        /// </summary>
        internal object Execute(string model, string method, params object[] args)
        {
            return XmlRpcClient.Call(Url("object"), "execute_kw", _setting.ServerCertificateValidation,
                _setting.DbName, UserID, _setting.DbPassword, model, method, args);
        }

        private string Url(string service)
        {
            return _setting.ServerUrl.TrimEnd('/') + "/xmlrpc/2/" + service;
        }
    }

}
