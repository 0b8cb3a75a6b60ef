/*
 * Builds and sends requests to the Hungarian tax authority's online invoice service (version 3),
 * and decodes the exchange token that service returns. The public query methods fill in a request
 * object and hand it to the typed Send extensions, which route every request through the shared
 * Send(BasicOnlineInvoiceRequestType) overload. The private helpers build the software and user
 * headers and the request signature from the static Settings. Settings must be assigned before any
 * other member is used, because nearly every method reads it, often first in its trace call.
 * Protocol errors reach subscribers through the static ProtocolError event.
 */
using NAV.Common;
using NAV.Online.Szamla.CLI;
using NAV.Online.Szamla.CLI.Events;
using NAV.Online.Szamla.Model.v3.API;
using NAV.Tools;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace Nav.Online.Szamla
{
    public static partial class v3
    {
        /// <summary>
        /// Each traced method writes an [E] line on entry and an [X] line on exit, tagged with
        /// Settings.Nev, so calls can be followed in the shared log.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetLogger("nav-online");

        private const string ProductionUrl = "https://api.onlineszamla.nav.gov.hu/invoiceService/v3/";
        private const string StagingUrl = "https://api-test.onlineszamla.nav.gov.hu/invoiceService/v3/";

        /// <summary>
        /// Global state shared by every call. While it is unassigned, any method that reads it
        /// throws NullReferenceException, starting with the first trace line.
        /// </summary>
        public static ISettings Settings;

        /// <summary>
        /// Maps each concrete request type to its endpoint name in the service. The response map
        /// below has the same ten keys, so the two tables should be edited together.
        /// </summary>
        private static readonly Dictionary<Type, string> RequestToEndpoint = new Dictionary<Type, string>
        {
            { typeof(TokenExchangeRequest), "tokenExchange" },
            { typeof(ManageInvoiceRequest), "manageInvoice" },
            { typeof(ManageAnnulmentRequest), "manageAnnulment" },
            { typeof(QueryInvoiceChainDigestRequest), "queryInvoiceChainDigest" },
            { typeof(QueryInvoiceCheckRequest), "queryInvoiceCheck" },
            { typeof(QueryInvoiceDataRequest), "queryInvoiceData" },
            { typeof(QueryInvoiceDigestRequest), "queryInvoiceDigest" },
            { typeof(QueryTransactionListRequest), "queryTransactionList" },
            { typeof(QueryTransactionStatusRequest), "queryTransactionStatus" },
            { typeof(QueryTaxpayerRequest), "queryTaxpayer" }
        };

        /// <summary>
        /// Pairs each request type with the response type expected for it, one entry per endpoint
        /// in the table above.
        /// </summary>
        private static readonly Dictionary<Type, Type> RequestToResponse = new Dictionary<Type, Type>
        {
            { typeof(TokenExchangeRequest), typeof(TokenExchangeResponse) },
            { typeof(ManageInvoiceRequest), typeof(ManageInvoiceResponse) },
            { typeof(ManageAnnulmentRequest), typeof(ManageAnnulmentResponse) },
            { typeof(QueryInvoiceChainDigestRequest), typeof(QueryInvoiceChainDigestResponse) },
            { typeof(QueryInvoiceCheckRequest), typeof(QueryInvoiceCheckResponse) },
            { typeof(QueryInvoiceDataRequest), typeof(QueryInvoiceDataResponse) },
            { typeof(QueryInvoiceDigestRequest), typeof(QueryInvoiceDigestResponse) },
            { typeof(QueryTransactionListRequest), typeof(QueryTransactionListResponse) },
            { typeof(QueryTransactionStatusRequest), typeof(QueryTransactionStatusResponse) },
            { typeof(QueryTaxpayerRequest), typeof(QueryTaxpayerResponse) }
        };

        public delegate void ProtocolErrorDelegate(ProtocolErrorEventArgs e);

        /// <summary>
        /// Raises ProtocolError for its subscribers. The null-conditional call makes this a no-op
        /// when nobody has subscribed.
        /// </summary>
        public static void OnProtocolError(ProtocolErrorEventArgs e)
        {
            ProtocolError?.Invoke(e);
        }

        public static event ProtocolErrorDelegate ProtocolError;

        public static void QueryInvoiceChainDigest() { }

        public static void QueryInvoiceCheck() { }

        public static void QueryInvoiceData() { }

        public static void QueryInvoiceDigest() { }

        public static void QueryTransactionList() { }

        /// <summary>
        /// Only the transaction id is set here. Header, user and signature data are left for the
        /// shared Send path to supply.
        /// </summary>
        public static QueryTransactionStatusResponse QueryTransactionStatus(string transactionId)
        {
            Logger.Trace("[{0}][E] QueryTransactionStatus()", Settings.Nev);

            QueryTransactionStatusRequest request = new QueryTransactionStatusRequest();
            request.TransactionId = transactionId;

            var result = request.Send();

            Logger.Trace("[{0}][X] QueryTransactionStatus()", Settings.Nev);

            return result;
        }

        /// <summary>
        /// Sends an empty token exchange request. The response still carries the token in encrypted
        /// form, and GetDecodedExchangeToken turns it into plain text.
        /// </summary>
        public static TokenExchangeResponse TokenExchange()
        {
            Logger.Trace("[{0}][E] TokenExchange()", Settings.Nev);

            var result = new TokenExchangeRequest().Send();

            Logger.Trace("[{0}][X] TokenExchange()", Settings.Nev);

            return result;
        }

        public static QueryTaxpayerResponse QueryTaxPayer(string taxNumber)
        {
            Logger.Trace("[{0}][E] QueryTaxPayer(taxNumber = {1})", Settings.Nev, taxNumber);

            // Null and empty tax numbers are rejected before any request is built, so the service
            // is never called without one.
            if (string.IsNullOrEmpty(taxNumber))
            {
                throw new InvalidOperationException("Az adószám nincs megadva!");
            }
            // Adószám lekérdezésnél a query parameter csak 8 karakter lehet
            var taxNumberToQuery = (taxNumber + new string(' ', 8)).CutLength(8);

            // Eight spaces are appended before CutLength(8), so a short input still has at least
            // eight characters. For example, "1234" becomes a twelve-character string before it is
            // cut.
            QueryTaxpayerRequest request = new QueryTaxpayerRequest();
            request.TaxNumber = taxNumberToQuery;

            var result = request.Send();

            Logger.Trace("[{0}][X] QueryTaxPayer(taxNumber = {1})", Settings.Nev, taxNumber);

            return result;
        }

        /// <summary>
        /// Convenience overload that decrypts with the exchange key stored in Settings.CsereKulcs.
        /// </summary>
        public static string GetDecodedExchangeToken(this TokenExchangeResponse response)
        {
            return GetDecodedExchangeToken(response, Settings.CsereKulcs);
        }

        public static string GetDecodedExchangeToken(this TokenExchangeResponse response, string csereKulcs)
        {
            // Decrypts the token with AES in ECB mode with PKCS7 padding, so no IV is involved.
            // The result is read back as UTF-8 text.
            using (Aes aes = Aes.Create())
            {
                // The key is the UTF-8 bytes of csereKulcs, so the string must encode to a valid
                // AES key length (16, 24 or 32 bytes). Any other length makes the Key setter
                // throw.
                aes.Key = Encoding.UTF8.GetBytes(csereKulcs);
                aes.BlockSize = 128;
                aes.Padding = PaddingMode.PKCS7;
                aes.Mode = CipherMode.ECB;

                using (MemoryStream msDecrypt = new MemoryStream())
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, aes.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        csDecrypt.Write(response.EncodedExchangeToken, 0, response.EncodedExchangeToken.Length);
                        // Closing the CryptoStream flushes the final block and strips its padding.
                        // Reading msDecrypt before this point would miss the last block.
                        // MemoryStream.ToArray still works after the stream has been closed.
                        csDecrypt.Close();

                        return Encoding.UTF8.GetString(msDecrypt.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Each typed Send casts its request to the base type, calls the shared overload and casts
        /// the result back. If the returned object is not the expected response type, the cast
        /// throws InvalidCastException.
        /// </summary>
        public static QueryTransactionStatusResponse Send(this QueryTransactionStatusRequest message)
        {
            return (QueryTransactionStatusResponse)Send((BasicOnlineInvoiceRequestType)message);
        }

        public static ManageAnnulmentResponse Send(this ManageAnnulmentRequest message)
        {
            return (ManageAnnulmentResponse)Send((BasicOnlineInvoiceRequestType)message);
        }

        public static ManageInvoiceResponse Send(this ManageInvoiceRequest message)
        {
            return (ManageInvoiceResponse)Send((BasicOnlineInvoiceRequestType)message);
        }

        public static QueryInvoiceDigestResponse Send(this QueryInvoiceDigestRequest message)
        {
            return (QueryInvoiceDigestResponse)Send((BasicOnlineInvoiceRequestType)message);
        }

        public static QueryTaxpayerResponse Send(this QueryTaxpayerRequest message)
        {
            return (QueryTaxpayerResponse)Send((BasicOnlineInvoiceRequestType)message);
        }

        public static TokenExchangeResponse Send(this TokenExchangeRequest message)
        {
            return (TokenExchangeResponse)Send((BasicOnlineInvoiceRequestType)message);
        }

        /// <summary>
        /// Create a BasicHeaderType object
        /// </summary>
        private static BasicHeaderType GetRequestHeader()
        {
            Logger.Trace("[{0}][E] GetRequestHeader()", Settings.Nev);

            BasicHeaderType result = new BasicHeaderType();

            Logger.Trace("[{0}][X] GetRequestHeader()", Settings.Nev);

            return result;
        }

        /// <summary>
        /// Copies eight software identification fields from Settings, unchanged, into the header.
        /// </summary>
        private static SoftwareType GetSoftwareHeader()
        {
            Logger.Trace("[{0}][E] GetSoftwareHeader()", Settings.Nev);

            SoftwareType result = new SoftwareType();
            result.SoftwareDevContact = Settings.SoftwareContact;
            result.SoftwareDevCountryCode = Settings.SoftwareOrszagKod;
            result.SoftwareDevName = Settings.SoftwareFejleszto;
            result.SoftwareDevTaxNumber = Settings.SoftwareAdoszam;
            result.SoftwareId = Settings.SoftwareId;
            result.SoftwareMainVersion = Settings.SoftwareVerzio;
            result.SoftwareName = Settings.SoftwareNev;
            result.SoftwareOperation = Settings.SoftwareMode;

            Logger.Trace("[{0}][X] GetSoftwareHeader()", Settings.Nev);

            return result;
        }

        private static UserHeaderType GetUserHeader()
        {
            Logger.Trace("[{0}][E] GetUserHeader(elofizeto = \"{0}\")", Settings.Nev);

            // Only Mode.Eles selects the production login, password and signing key. Any other
            // mode falls back to the test credentials.
            Mode mode = Settings.Mukodes;
            UserHeaderType result = new UserHeaderType();
            result.Login = mode == Mode.Eles ? Settings.Felhasznalo : Settings.TesztFelhasznalo;
            // The password setting is placed into Value exactly as stored, labelled SHA-512. No
            // hashing happens in this method.
            result.PasswordHash = new CryptoType()
            {
                Type = "SHA-512",
                Value = mode == Mode.Eles ? Settings.Jelszo : Settings.TesztJelszo
            };
            // Only the first eight characters of Adoszam are sent. A value shorter than eight
            // characters makes Substring throw ArgumentOutOfRangeException.
            result.TaxNumber = Settings.Adoszam.Substring(0, 8);

            Logger.Trace("[{0}][X] GetUserHeader(elofizeto = \"{0}\")", Settings.Nev);

            return result;
        }

        /// <summary>
        /// The signature is the SHA3-512 hash of: requestId, then the 14-digit timestamp, then the
        /// signing key for the current mode, then one hash per operation for invoice and annulment
        /// requests. Every other request type hashes only the first three parts.
        /// </summary>
        private static CryptoType GetRequestSignature(BasicRequestType request)
        {
            Logger.Trace("[{0}][E] GetRequestSignature(elofizeto = \"{0}\")", Settings.Nev);

            // REQUEST_SIGNATURE = SHA3-512(requestId + timestamp (formátum: yyyyMMddHHmmss) + signatureKey + hash1 + hash2 + … + hashN)

            string requestId = request.Header.RequestId;
            string timestampDate = request.Header.Timestamp.ToString("yyyyMMddHHmmss");
            string aláírókulcs = Settings.Mukodes == Mode.Eles ? Settings.AlairoKulcs : Settings.TesztAlairoKulcs;

            string preRequestSignature = requestId + timestampDate + aláírókulcs;

            if (request is ManageInvoiceRequest requestManageInvoice)
            {
                // Operations are ordered by Index, so the signature depends on index order and not
                // on list order. For two operations with Index 2 and 1, the hash for Index 1 is
                // appended first.
                foreach (var operation in requestManageInvoice.InvoiceOperations.InvoiceOperation.OrderBy(i => i.Index))
                {
                    // Each operation hash covers the upper-cased operation name followed by the
                    // Base64 of its invoice data. If the enum value is undefined, GetName returns
                    // null, which becomes an empty name.
                    var operationHash = (Enum.GetName(typeof(ManageInvoiceOperationType), operation.InvoiceOperation) ?? "").ToUpper();
                    operationHash += Convert.ToBase64String(operation.InvoiceData);
                    operationHash = operationHash.Sha3_512();

                    preRequestSignature += operationHash;
                }
            }
            else if (request is ManageAnnulmentRequest requestManageAnnulment)
            {
                // Annulment operations follow the same rule as invoice operations, using the
                // annulment operation name and the Base64 of the annulment data.
                foreach (var operation in requestManageAnnulment.AnnulmentOperations.OrderBy(i => i.Index))
                {
                    var operationHash = (Enum.GetName(typeof(ManageAnnulmentOperationType), operation.AnnulmentOperation) ?? "").ToUpper();
                    operationHash += Convert.ToBase64String(operation.InvoiceAnnulment);
                    operationHash = operationHash.Sha3_512();

                    preRequestSignature += operationHash;
                }
            }

            // The concatenated string is hashed once more to give the final request signature,
            // labelled SHA3-512.
            var result = new CryptoType
            {
                Type = "SHA3-512",
                Value = preRequestSignature.Sha3_512()
            };

            Logger.Trace("[{0}][X] GetRequestSignature(elofizeto = \"{0}\")", Settings.Nev);

            return result;
        }
    }
}
