// Stand-in for NAV's Online Számla 3.0 API (see Program.cs): the HTTP server, NAV's checks of every request,
// and the work of tokenExchange, manageInvoice, manageAnnulment, queryTransactionStatus and queryTaxpayer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace NavOnlineSzamlaStub
{
    public class StubUser
    {
        public string Login { get; set; }
        public string PasswordHash { get; set; }
        public string TaxNumber { get; set; }
        public string SigningKey { get; set; }
        public string ExchangeKey { get; set; }
    }

    public class StubTaxpayer
    {
        public string TaxNumber { get; set; }
        public string VatCode { get; set; }
        public string CountyCode { get; set; }
        public string Name { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string StreetName { get; set; }
        public string PublicPlaceCategory { get; set; }
        public string Number { get; set; }
    }

    /// <summary>The technical users and the taxpayers the stand-in knows (navstub.json)</summary>
    public class StubData
    {
        public List<StubUser> Users { get; set; } = new List<StubUser>();
        public List<StubTaxpayer> Taxpayers { get; set; } = new List<StubTaxpayer>();

        /// <summary>How long NAV takes to process a transaction: until then its status query answers RECEIVED</summary>
        public double ProcessingSeconds { get; set; }

        public static StubData Load(string path) => JsonSerializer.Deserialize<StubData>(File.ReadAllText(path));
    }

    public sealed class NavStub : IDisposable
    {
        static readonly XNamespace Api = "http://schemas.nav.gov.hu/OSA/3.0/api";
        static readonly XNamespace Common = "http://schemas.nav.gov.hu/NTCA/1.0/common";
        static readonly XNamespace Data = "http://schemas.nav.gov.hu/OSA/3.0/data";
        static readonly XNamespace Base = "http://schemas.nav.gov.hu/OSA/3.0/base";
        static readonly XNamespace Annul = "http://schemas.nav.gov.hu/OSA/3.0/annul";

        /// <summary>NAV's error codes with the HTTP status and message it answers them with</summary>
        static readonly Dictionary<string, (HttpStatusCode Status, string Message)> Errors = new()
        {
            { "INVALID_REQUEST", (HttpStatusCode.BadRequest, "Nem séma-valid XML a request body-ban") },
            { "INVALID_SECURITY_USER", (HttpStatusCode.Unauthorized, "A kérésben hibás a login + passwordHash pár") },
            { "INVALID_USER_RELATION", (HttpStatusCode.InternalServerError, "A kérésben szereplő entitások között nincs kapcsolat") },
            { "REQUEST_ID_NOT_UNIQUE", (HttpStatusCode.BadRequest, "A kérésben szereplő requestId nem egyedi") },
            { "INVALID_REQUEST_SIGNATURE", (HttpStatusCode.BadRequest, "A kérésben szereplő requestSignature hibás") },
            { "INDEX_NOT_SEQUENTIAL", (HttpStatusCode.BadRequest, "A kérésben szereplő index nem sorfolytonos") },
            { "INVALID_EXCHANGE_TOKEN", (HttpStatusCode.BadRequest, "A kérésben szereplő adatszolgáltatási token érvénytelen") },
            { "INVALID_TIMESTAMP", (HttpStatusCode.BadRequest, "A kérésben megadott időbélyeg 1 napon kívül esik") },
            { "INVALID_REQUEST_VERSION", (HttpStatusCode.BadRequest, "A kérés verziója érvénytelen") },
            { "OPERATION_FAILED", (HttpStatusCode.InternalServerError, "Váratlan feldolgozási hiba") },
            { "NOT_ALLOWED_EXCEPTION", (HttpStatusCode.InternalServerError, "Nem létező művelet") },
        };

        sealed class NavError : Exception
        {
            public NavError(string code) : base(Errors[code].Message) { Code = code; }
            public string Code { get; }
        }

        sealed class Operation
        {
            public int Index;
            public string Name;
            public string Data;
        }

        sealed class Transaction
        {
            public string Login;
            public string TaxNumber;
            public bool Annulment;
            public List<Operation> Operations;
            public DateTime Received = DateTime.UtcNow;
            public XElement Results;
        }

        readonly HttpListener _listener = new HttpListener();
        readonly StubData _data;
        readonly object _lock = new object();
        readonly HashSet<string> _requestIds = new HashSet<string>();
        readonly Dictionary<string, (string Login, DateTime ValidTo, bool Used)> _tokens = new();
        readonly Dictionary<string, Transaction> _transactions = new Dictionary<string, Transaction>();
        readonly Dictionary<string, HashSet<string>> _accepted = new Dictionary<string, HashSet<string>>();

        public NavStub(string url, StubData data)
        {
            _data = data;
            _listener.Prefixes.Add(url);
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose() => _listener.Close();

        /// <summary>The requests it has answered with OK, in order</summary>
        public List<XElement> Requests { get; } = new List<XElement>();

        void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                Handle(context);
            }
        }

        void Handle(HttpListenerContext context)
        {
            string endpoint = context.Request.Url.AbsolutePath.TrimEnd('/').Split('/').Last();
            XElement request = null;
            try
            {
                if (context.Request.HttpMethod != "POST")
                    throw new NavError("NOT_ALLOWED_EXCEPTION");
                // Only well-formedness is checked here, plus later the presence of header and
                // user; NAV validates every request against its XSD schema and answers
                // INVALID_REQUEST on any violation, which this stub does not.
                try { request = XDocument.Load(context.Request.InputStream).Root; }
                catch (XmlException) { throw new NavError("INVALID_REQUEST"); }
                XElement response;
                lock (_lock)
                {
                    response = Process(endpoint, request);
                    Requests.Add(request);
                }
                Write(context, HttpStatusCode.OK, response);
            }
            catch (Exception exception)
            {
                var e = exception as NavError ?? new NavError("OPERATION_FAILED");
                var result = new XElement(Common + "result", new XElement(Common + "funcCode", "ERROR"),
                    new XElement(Common + "errorCode", e.Code), new XElement(Common + "message", e.Message));
                Write(context, Errors[e.Code].Status, Response("GeneralErrorResponse", request, result));
            }
        }

        static void Write(HttpListenerContext context, HttpStatusCode status, XElement body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body.ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = (int)status;
            context.Response.ContentType = "application/xml;charset=UTF-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        static string Value(XElement parent, XName name) => parent?.Element(name)?.Value;

        static string Timestamp(DateTime time) => time.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture);

        static decimal Amount(string text) => decimal.Parse(text ?? "0", NumberStyles.Float, CultureInfo.InvariantCulture);

        static string Sha3(string text) => Convert.ToHexString(SHA3_512.HashData(Encoding.UTF8.GetBytes(text)));

        /// <summary>An answer of NAV's: header, result (OK unless given), software of the request, then the content</summary>
        static XElement Response(string name, XElement request, params object[] content)
        {
            var header = new XElement(Common + "header",
                new XElement(Common + "requestId", Value(request?.Element(Common + "header"), Common + "requestId") ?? "0"),
                new XElement(Common + "timestamp", Timestamp(DateTime.UtcNow)),
                new XElement(Common + "requestVersion", "3.0"),
                new XElement(Common + "headerVersion", "1.0"));
            object result = content.OfType<XElement>().FirstOrDefault(c => c.Name == Common + "result")
                ?? new XElement(Common + "result", new XElement(Common + "funcCode", "OK"));
            return new XElement(Api + name, new XAttribute(XNamespace.Xmlns + "common", Common), header, result,
                request?.Element(Api + "software"), content.Where(c => c != result));
        }

        XElement Process(string endpoint, XElement request)
        {
            XElement header = request.Element(Common + "header"), user = request.Element(Common + "user");
            if (header == null || user == null)
                throw new NavError("INVALID_REQUEST");
            if (Value(header, Common + "requestVersion") != "3.0")
                throw new NavError("INVALID_REQUEST_VERSION");
            if (!DateTime.TryParse(Value(header, Common + "timestamp"), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out DateTime timestamp)
                || Math.Abs((DateTime.UtcNow - timestamp).TotalDays) > 1)
                throw new NavError("INVALID_TIMESTAMP");

            StubUser stubUser = _data.Users.FirstOrDefault(u => u.Login == Value(user, Common + "login"));
            if (stubUser == null || !string.Equals(stubUser.PasswordHash, Value(user, Common + "passwordHash"), StringComparison.OrdinalIgnoreCase))
                throw new NavError("INVALID_SECURITY_USER");
            if (stubUser.TaxNumber != Value(user, Common + "taxNumber"))
                throw new NavError("INVALID_USER_RELATION");
            string requestId = Value(header, Common + "requestId");
            if (!_requestIds.Add(stubUser.TaxNumber + "/" + requestId))
                throw new NavError("REQUEST_ID_NOT_UNIQUE");

            bool annulment = request.Name == Api + "ManageAnnulmentRequest";
            var operations = (annulment
                    ? request.Element(Api + "annulmentOperations")?.Elements(Api + "annulmentOperation")
                    : request.Element(Api + "invoiceOperations")?.Elements(Api + "invoiceOperation"))
                ?.Select(o => new Operation
                {
                    Index = int.Parse(Value(o, Api + "index")),
                    Name = Value(o, Api + (annulment ? "annulmentOperation" : "invoiceOperation")),
                    Data = Value(o, Api + (annulment ? "invoiceAnnulment" : "invoiceData"))
                }).ToList() ?? new List<Operation>();
            string signature = Sha3(requestId + timestamp.ToString("yyyyMMddHHmmss") + stubUser.SigningKey
                + string.Concat(operations.OrderBy(o => o.Index).Select(o => Sha3(o.Name + o.Data))));
            if (!string.Equals(signature, Value(user, Common + "requestSignature"), StringComparison.OrdinalIgnoreCase))
                throw new NavError("INVALID_REQUEST_SIGNATURE");

            if (request.Name != Api + (char.ToUpper(endpoint[0]) + endpoint.Substring(1) + "Request"))
                throw new NavError("OPERATION_FAILED");
            switch (endpoint)
            {
                case "tokenExchange":
                    return TokenExchange(request, stubUser);
                case "manageInvoice":
                case "manageAnnulment":
                    return Manage(request, stubUser, annulment, operations);
                case "queryTransactionStatus":
                    _transactions.TryGetValue(Value(request, Api + "transactionId") ?? "", out Transaction transaction);
                    return Response("QueryTransactionStatusResponse", request,
                        transaction?.Login == stubUser.Login ? Results(transaction) : null);
                case "queryTaxpayer":
                    return QueryTaxpayer(request);
                default:
                    throw new NavError("OPERATION_FAILED");
            }
        }

        XElement TokenExchange(XElement request, StubUser user)
        {
            string token = Guid.NewGuid().ToString("N");
            DateTime now = DateTime.UtcNow;
            _tokens[token] = (user.Login, now.AddMinutes(5), false);
            using var aes = Aes.Create();
            aes.Key = Encoding.UTF8.GetBytes(user.ExchangeKey);
            byte[] encoded = aes.EncryptEcb(Encoding.UTF8.GetBytes(token), PaddingMode.PKCS7);
            return Response("TokenExchangeResponse", request,
                new XElement(Api + "encodedExchangeToken", Convert.ToBase64String(encoded)),
                new XElement(Api + "tokenValidityFrom", Timestamp(now)),
                new XElement(Api + "tokenValidityTo", Timestamp(now.AddMinutes(5))));
        }

        XElement Manage(XElement request, StubUser user, bool annulment, List<Operation> operations)
        {
            string token = Value(request, Api + "exchangeToken") ?? "";
            if (!_tokens.TryGetValue(token, out var issued) || issued.Login != user.Login || issued.Used || issued.ValidTo < DateTime.UtcNow)
                throw new NavError("INVALID_EXCHANGE_TOKEN");
            _tokens[token] = (issued.Login, issued.ValidTo, true);
            // This stub sets no upper limit on the number of operations, while NAV accepts at most
            // 100 invoice or annulment operations in one request.
            if (operations.Count == 0)
                throw new NavError("INVALID_REQUEST");
            if (!operations.Select(o => o.Index).SequenceEqual(Enumerable.Range(1, operations.Count)))
                throw new NavError("INDEX_NOT_SEQUENTIAL");

            string transactionId = Guid.NewGuid().ToString("N").Substring(0, 20).ToUpperInvariant();
            _transactions[transactionId] = new Transaction { Login = user.Login, TaxNumber = user.TaxNumber, Annulment = annulment, Operations = operations };
            return Response(annulment ? "ManageAnnulmentResponse" : "ManageInvoiceResponse", request,
                new XElement(Api + "transactionId", transactionId));
        }

        static XElement Technical(string code, string message) => new XElement(Api + "technicalValidationMessages",
            new XElement(Common + "validationResultCode", "ERROR"), new XElement(Common + "validationErrorCode", code), new XElement(Common + "message", message));

        static XElement Business(string result, string code, string message) => new XElement(Api + "businessValidationMessages",
            new XElement(Api + "validationResultCode", result), new XElement(Api + "validationErrorCode", code), new XElement(Api + "message", message));

        /// <summary>RECEIVED for each index while NAV processes the transaction, then the outcome of processing it once</summary>
        XElement Results(Transaction transaction)
        {
            // Each index goes straight from RECEIVED to DONE or ABORTED; this stub never reports
            // NAV's intermediate PROCESSING and SAVED statuses.
            if (transaction.Results == null && (DateTime.UtcNow - transaction.Received).TotalSeconds < _data.ProcessingSeconds)
                return new XElement(Api + "processingResults", transaction.Operations.Select(o => new XElement(Api + "processingResult",
                        new XElement(Api + "index", o.Index), new XElement(Api + "invoiceStatus", "RECEIVED"), new XElement(Api + "compressedContentIndicator", "false"))),
                    new XElement(Api + "originalRequestVersion", "3.0"));
            return transaction.Results ??= Evaluate(transaction);
        }

        /// <summary>NAV's processing of a transaction's operations</summary>
        XElement Evaluate(Transaction transaction)
        {
            if (!_accepted.TryGetValue(transaction.TaxNumber, out var accepted))
                _accepted[transaction.TaxNumber] = accepted = new HashSet<string>();
            var results = new XElement(Api + "processingResults");
            foreach (var operation in transaction.Operations)
            {
                var (status, message) = transaction.Annulment ? CheckAnnulment(operation, accepted) : CheckInvoice(operation, transaction.TaxNumber, accepted);
                results.Add(new XElement(Api + "processingResult", new XElement(Api + "index", operation.Index),
                    new XElement(Api + "invoiceStatus", status), message, new XElement(Api + "compressedContentIndicator", "false")));
            }
            results.Add(new XElement(Api + "originalRequestVersion", "3.0"));
            return results;
        }

        static XElement Decode(Operation operation, XName root)
        {
            try
            {
                // This stub never reads the request's compressedContent flag, so gzip-compressed
                // invoice data fails to decode and ends as SCHEMA_VIOLATION; NAV decompresses such
                // data when the flag is true.
                var element = XElement.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(operation.Data ?? "")));
                return element.Name == root ? element : null;
            }
            catch (Exception e) when (e is XmlException || e is FormatException)
            {
                return null;
            }
        }

        static (string, XElement) CheckInvoice(Operation operation, string taxNumber, HashSet<string> accepted)
        {
            XElement data = Decode(operation, Data + "InvoiceData");
            if (data == null)
                return ("ABORTED", Technical("SCHEMA_VIOLATION", "A számla adat nem olvasható InvoiceData XML-ként"));
            string number = Value(data, Data + "invoiceNumber");
            XElement invoice = data.Element(Data + "invoiceMain")?.Element(Data + "invoice");
            string supplier = invoice?.Element(Data + "invoiceHead")?.Element(Data + "supplierInfo")?.Element(Data + "supplierTaxNumber")?.Element(Base + "taxpayerId")?.Value;
            if (supplier != taxNumber)
                return ("ABORTED", Business("ERROR", "SUPPLIER_TAX_NUMBER_MISMATCH", $"Az eladó adószáma ({supplier}) eltér a kérés adószámától ({taxNumber})"));
            if (operation.Name == "CREATE" && accepted.Contains(number))
                return ("ABORTED", Business("ERROR", "INVOICE_NUMBER_NOT_UNIQUE", $"A {number} számlaszámon már teljesítettek adatszolgáltatást"));
            XElement reference = invoice.Element(Data + "invoiceReference");
            if (operation.Name != "CREATE" && Value(reference, Data + "modifyWithoutMaster") != "true"
                && !accepted.Contains(Value(reference, Data + "originalInvoiceNumber") ?? ""))
                return ("ABORTED", Business("ERROR", "INVALID_INVOICE_REFERENCE", $"A hivatkozott számla ({Value(reference, Data + "originalInvoiceNumber")}) nem található"));

            accepted.Add(number);
            decimal lines = invoice.Descendants(Data + "lineNetAmount").Sum(e => Amount(e.Value));
            decimal net = Amount(invoice.Descendants(Data + "invoiceNetAmount").FirstOrDefault()?.Value);
            return lines == net
                ? ("DONE", null)
                : ("DONE", Business("WARN", "INCORRECT_SUMMARY_NET_AMOUNT", $"A tételek nettó összege ({lines}) eltér a számla nettó összegétől ({net})"));
        }

        static (string, XElement) CheckAnnulment(Operation operation, HashSet<string> accepted)
        {
            XElement annulment = Decode(operation, Annul + "InvoiceAnnulment");
            if (annulment == null)
                return ("ABORTED", Technical("SCHEMA_VIOLATION", "A technikai érvénytelenítés nem olvasható InvoiceAnnulment XML-ként"));
            string reference = Value(annulment, Annul + "annulmentReference");
            // An annulment with a known reference is DONE here at once, while NAV holds a
            // technical annulment until the taxpayer approves it on NAV's web interface.
            return accepted.Contains(reference ?? "")
                ? ("DONE", null)
                : ("ABORTED", Business("ERROR", "INVALID_ANNULMENT_REFERENCE", $"Az érvénytelenített számla ({reference}) nem található"));
        }

        XElement QueryTaxpayer(XElement request)
        {
            StubTaxpayer taxpayer = _data.Taxpayers.FirstOrDefault(t => t.TaxNumber == Value(request, Api + "taxNumber"));
            if (taxpayer == null)
                return Response("QueryTaxpayerResponse", request, new XElement(Api + "taxpayerValidity", "false"));
            return Response("QueryTaxpayerResponse", request,
                new XElement(Api + "infoDate", Timestamp(DateTime.UtcNow)),
                new XElement(Api + "taxpayerValidity", "true"),
                new XElement(Api + "taxpayerData",
                    new XElement(Api + "taxpayerName", taxpayer.Name),
                    new XElement(Api + "taxNumberDetail", new XAttribute(XNamespace.Xmlns + "base", Base),
                        new XElement(Base + "taxpayerId", taxpayer.TaxNumber), new XElement(Base + "vatCode", taxpayer.VatCode), new XElement(Base + "countyCode", taxpayer.CountyCode)),
                    new XElement(Api + "incorporation", "ORGANIZATION"),
                    new XElement(Api + "taxpayerAddressList", new XElement(Api + "taxpayerAddressItem",
                        new XElement(Api + "taxpayerAddressType", "HQ"),
                        new XElement(Api + "taxpayerAddress",
                            new XElement(Base + "countryCode", "HU"), new XElement(Base + "postalCode", taxpayer.PostalCode),
                            new XElement(Base + "city", taxpayer.City), new XElement(Base + "streetName", taxpayer.StreetName),
                            new XElement(Base + "publicPlaceCategory", taxpayer.PublicPlaceCategory), new XElement(Base + "number", taxpayer.Number))))));
        }
    }
}
