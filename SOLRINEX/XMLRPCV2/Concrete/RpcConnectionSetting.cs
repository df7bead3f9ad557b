namespace SOLRINEX.XMLRPCV2.Concrete
{
    /// <summary>
    /// Where and as whom an RpcConnection logs in to Odoo.
    /// </summary>
    public class RpcConnectionSetting
    {
        // The server address, e.g. https://acme.odoo.com; the XML-RPC paths are added to it.
        public string ServerUrl { get; set; }
        public string DbName { get; set; }
        public string DbUser { get; set; }
        // The user's password or API key.
        public string DbPassword { get; set; }
        // Log in when the connection is made.
        public bool ImmediateLogin { get; set; }
        // False accepts any server certificate.
        public bool ServerCertificateValidation { get; set; }
    }

}
