/*
 * Builds a signed license document in three steps that Generate runs in order. GenerateProductKey
 * makes an activation key with KeyManager from the license count and an expiry date.
 * CreateLicenseFile wraps that key in a LicenseInfo XML with the product code, identifier, count,
 * type and expiry. SignXML signs this XML with an RSA key held in a key container named after the
 * product code. The date overload of Generate fixes the expiry first, and the TestType values
 * shift the expiry to produce expired or soon-expiring licenses.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml;
using FoxLearn.License;

namespace SelleTo

{
    internal class SOLRINEXLicenseGenerator
    {
        //Edition //0 = Welrinex Gold
        internal enum MyEdition
        {
            /// <summary>
            /// Its value 0 is cast to the library's Edition for every key generated.
            /// </summary>
            VeldaTro,
        }

        /// <summary>
        /// Modes for producing licenses in particular states; GenerateProductKey applies the
        /// matching day offsets.
        /// </summary>
        internal enum TestType
        {
            None,
            TrialExpired,
            SubscriptionEndingSoon,
            SubscriptionExpired,
        }


        RSACryptoServiceProvider rsa;
        private const string constHashAlgorithm = "SHA384";
        private string _ProductCode;
        private string _QWIdentifier;
        private int _LicenseCount;
        private int _TrialDays;
        private bool _IsTrial;
        private bool _IsRemote;
        TestType _TestType;
        DateTime _ExtensionExpiryDate;
        bool _IsExtension;

        /// <summary>
        /// Default subscription length in days from today; the test modes overwrite it, and the
        /// change stays on this instance.
        /// </summary>
        int SubscriptionDays = 365;
        CspParameters cspp = new CspParameters();
        /// <summary>
        /// Set by GenerateProductKey and read by CreateLicenseFile, so key generation must run
        /// first.
        /// </summary>
        DateTime ExpirationDate;

        internal SOLRINEXLicenseGenerator(string ProductCode, string QWIdentifier, int LicenseCount, int TrialDays = 15, bool IsTrial = false, bool IsRemote=false, TestType TestType = TestType.None)
        {
            _ProductCode = ProductCode;
            _QWIdentifier = QWIdentifier;
            _LicenseCount = LicenseCount;
            _TrialDays = TrialDays;
            _IsTrial = IsTrial;
            _IsRemote = IsRemote;
            _TestType = TestType;

        }



        internal XmlDocument Generate()
        {
            string LicenseKey = GenerateProductKey();

            return SignXML(CreateLicenseFile(LicenseKey));
        }

        /// <summary>
        /// The given date replaces the computed expiry for both trial and full licenses, and the
        /// flag stays set for later Generate calls on this instance.
        /// </summary>
        internal XmlDocument Generate(DateTime ExpiryDate)
        {
            _ExtensionExpiryDate = ExpiryDate;
            _IsExtension = true;
            return Generate();
        }

        private string GenerateProductKey()
        {
            // Both expired modes use -10 days, so the expiry is ten days before today and the key
            // is already past it.
            if ((_TestType == TestType.SubscriptionExpired) | (_TestType == TestType.TrialExpired))
            {
                SubscriptionDays = -10;
                _TrialDays = -10;
            }
            if (_TestType == TestType.SubscriptionEndingSoon)
            {
                SubscriptionDays = 10;
            }
            KeyManager km = new KeyManager(_ProductCode);
            string ActivationKey = string.Empty;
            // An extension date wins; otherwise the expiry is today's date (time dropped) plus the
            // trial or subscription days, e.g. a trial with the default 15 days expires 15 days
            // from today.
            ExpirationDate = _IsExtension ? _ExtensionExpiryDate : DateTime.Now.Date.AddDays(_IsTrial ? _TrialDays : SubscriptionDays);
            KeyValuesClass kv;
            if (!_IsTrial)
            {
                 // The library's ProductCode byte carries the license count, and the cast keeps
                 // only the low 8 bits, so a count of 300 is stored as 44.
                 kv = new KeyValuesClass()
                {
                    Type = LicenseType.Full,
                    Header = Convert.ToByte(9),//Not use
                    Footer = Convert.ToByte(6),//Not use
                    ProductCode = (byte)_LicenseCount,
                    Edition = (Edition)MyEdition.VeldaTro, //Edition 0:Welrinex Gold
                    Version = (byte)1, //Not use
                    Expiration = ExpirationDate,

                };

                // On failure "ERROR" is returned as the key, and Generate still builds and signs a
                // document around it.
                if (!km.GenerateKey(kv, ref ActivationKey))
                {
                    // There was a problem generating the new key.  Exit the function.
                    return "ERROR";
                }

            }
            else
            {
                 kv = new KeyValuesClass()
                {
                    Type = LicenseType.Trial,
                    Header = Convert.ToByte(9),//Not use
                    Footer = Convert.ToByte(6),//Not use
                    ProductCode = (byte)_LicenseCount,
                    Edition = (Edition)MyEdition.VeldaTro, //Edition 0:Welrinex Gold
                    Version = (byte)1, //Not use
                    Expiration = ExpirationDate

                };
                if (!km.GenerateKey(kv, ref ActivationKey))
                {
                    // There was a problem generating the new key.  Exit the function.
                    return "ERROR";
                }


            }
            return ActivationKey;
        }

      
        private XmlDocument CreateLicenseFile(string LicenseKey)
        {
            //Create XML License File
            XmlDocument xdoc = new XmlDocument();
            // Whitespace is preserved so the serialized form that gets signed stays exactly as
            // built.
            xdoc.PreserveWhitespace = true;
            //Root
            XmlElement Root;
            Root = xdoc.CreateElement("LicenseInfo");
            xdoc.AppendChild(Root);

            //LicenseKey
            AddElement(xdoc, Root, "Key", LicenseKey);
            // ProductCode
            AddElement(xdoc, Root, "ProductCode", _ProductCode);
            //QuotewerksIdentifier
            if (_IsRemote)
            {
                // Remote licenses carry the identifier under QWRemoteLicense, and all others carry
                // it under QWSerial.
                AddElement(xdoc, Root, "QWRemoteLicense", _QWIdentifier);
            }
            else
            {
                AddElement(xdoc, Root, "QWSerial", _QWIdentifier);
            }
            //LicenseCount
            AddElement(xdoc, Root, "LicenseCount", _LicenseCount.ToString());
            //Type of License
            string LType = _IsRemote ? "Remote" : "";
            // Yields one of Trial, Subscription, RemoteTrial or RemoteSubscription.
            LType += _IsTrial ? "Trial" : "Subscription";
            AddElement(xdoc, Root, "LicenseType", LType);
            //Expiry Date
            AddElement(xdoc, Root, "ExpiryDate", (ExpirationDate).ToString("dd/MM/yyyy"));
            return xdoc;
        }

      
        private void AddElement(XmlDocument xdoc, XmlElement parentnode, string ElementName, string ElementValue)
        {
            XmlElement newelement = xdoc.CreateElement(ElementName);
            newelement.InnerText = ElementValue;
            parentnode.AppendChild(newelement);

        }

        internal void AddXml(XmlDocument xdoc, XmlElement parentnode, string XmlValue)
        {

            XmlDocumentFragment xfrag = xdoc.CreateDocumentFragment();
            // InnerXml parses the text, so the value must be well-formed XML.
            xfrag.InnerXml = XmlValue;
            parentnode.AppendChild(xfrag);
        }

        
        private XmlDocument SignXML(XmlDocument XmlLicense)
        {
            //Get Product Key to
            cspp.KeyContainerName = XmlLicense.DocumentElement.SelectSingleNode("/LicenseInfo/ProductCode").InnerText;
            //Write the Private key for Signing
            MemoryStream memdoc = new MemoryStream();
            // The signature is computed over these saved bytes, so a verifier has to reproduce the
            // same serialization of the LicenseInfo element.
            XmlLicense.Save(memdoc);
            memdoc.Seek(0, SeekOrigin.Begin);
            // A named container loads the key pair stored under the product code, or creates one
            // and keeps it, so every license for a product is signed with the same key.
            rsa = new RSACryptoServiceProvider(cspp);
            rsa.PersistKeyInCsp = true;
            memdoc.Seek(0, SeekOrigin.Begin);
            // SHA-384 digest signed with the RSA key, read from the stream's start after the
            // rewind above.
            byte[] signature = rsa.SignData((Stream)memdoc, new SHA384CryptoServiceProvider());
            string s_signature = System.Text.Encoding.Default.GetString(signature);
            //Add in the Signature
            XmlDocument sdoc = new XmlDocument();
            XmlElement Root;
            // Output shape is a SignedLicense root holding the Signature element followed by the
            // LicenseInfo element.
            Root = sdoc.CreateElement("SignedLicense");
            sdoc.AppendChild(Root);
            AddElement(sdoc, Root, "Signature", s_signature);
            AddXml(sdoc, Root, XmlLicense.OuterXml);
            return sdoc;
        }
    }
}
