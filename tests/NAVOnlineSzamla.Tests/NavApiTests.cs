/*
 * Exercises the v3 API calls against a local StubServer: token exchange, sending an invoice and
 * querying its transaction status, rejection of a duplicate invoice number, taxpayer lookup, a
 * refused password surfacing both as a ProtocolError event and a NavErrorException, and how
 * Bejelentes behaves when its client throws. The constructor replaces the static v3.Settings with
 * complete settings pointing at the server, so every test starts from the same state. Because
 * settings and events are static, these tests rely on the assembly-wide switch that turns off test
 * parallelization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NAV.Common;
using NAV.Online.Szamla;
using NAV.Online.Szamla.CLI;
using NAV.Online.Szamla.CLI.Clients;
using NAV.Online.Szamla.CLI.Events;
using NAV.Online.Szamla.Model.v3.API;
using NAV.Online.Szamla.Model.v3.Base;
using NAV.Online.Szamla.Model.v3.Data;
using Newtonsoft.Json.Linq;
using Xunit;
using v3 = Nav.Online.Szamla.v3;

namespace NAVOnlineSzamla.Tests
{
    /// <summary>
    /// A v3 hívások a NAV helyettesítője ellen
    /// </summary>
    public class NavApiTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own server and none
        /// sees invoices another one sent.
        /// </summary>
        private readonly StubServer _server = new StubServer(0);

        public NavApiTests()
        {
            var settings = TestSettings.Complete();
            settings.NavUrl = _server.Url;
            // Tests below change this shared object, e.g. TesztJelszo; the next test's constructor
            // replaces it.
            v3.Settings = settings;
        }

        public void Dispose() => _server.Dispose();

        private static InvoiceOperationType Invoice(string number)
        {
            // A minimal invoice: only the supplier's taxpayer id, the issue date and one normal
            // summary with zero net amount, serialized into UTF-8 bytes as the CREATE operation
            // with index 1.
            var data = new InvoiceData { InvoiceNumber = number, InvoiceIssueDate = DateTime.Today };
            var invoice = new InvoiceType
            {
                InvoiceHead = new InvoiceHeadType { SupplierInfo = new SupplierInfoType { SupplierTaxNumber = new TaxNumberType { TaxpayerId = "12345678" } } },
                InvoiceSummary = new SummaryType()
            };
            invoice.InvoiceSummary.Items.Add(new SummaryNormalType { InvoiceNetAmount = 0M });
            data.InvoiceMain.Items.Add(invoice);
            return new InvoiceOperationType { Index = 1, InvoiceNumber = number, InvoiceOperation = ManageInvoiceOperationType.CREATE, InvoiceData = Encoding.UTF8.GetBytes(data.Serialize()) };
        }

        private static ProcessingResultType SendAndQuery(InvoiceOperationType invoice)
        {
            // A fresh exchange token is fetched for every send.
            var request = new ManageInvoiceRequest { ExchangeToken = v3.GetDecodedExchangeToken(v3.TokenExchange()) };
            request.InvoiceOperations.InvoiceOperation.Add(invoice);

            var response = v3.Send(request);

            Assert.Equal(FunctionCodeType.OK, response.Result.FuncCode);
            // Single fails the test unless the status query returns exactly one processing result.
            return v3.QueryTransactionStatus(response.TransactionId).ProcessingResults.ProcessingResult.Single();
        }

        [Fact]
        public void IssuedTokenSendsAnInvoiceAndItsNumberIsThenTaken()
        {
            var first = SendAndQuery(Invoice("SZ-2026-1"));
            Assert.Equal(InvoiceStatusType.DONE, first.InvoiceStatus);
            Assert.Empty(first.BusinessValidationMessages);

            // The same number sent again goes out in a new transaction and is aborted for not
            // being unique.
            var second = SendAndQuery(Invoice("SZ-2026-1"));
            Assert.Equal(InvoiceStatusType.ABORTED, second.InvoiceStatus);
            Assert.Equal("INVOICE_NUMBER_NOT_UNIQUE", second.BusinessValidationMessages.Single().ValidationErrorCode);
        }

        [Fact]
        public void TaxpayerQueryKnowsOnlyRegisteredTaxNumbers()
        {
            var known = v3.QueryTaxPayer("87654321-2-13");
            Assert.True(known.TaxpayerValidity);
            Assert.Equal("Vevő Bt.", known.TaxpayerData.TaxpayerName);

            // An unknown tax number gives a negative answer with no data rather than an exception.
            var unknown = v3.QueryTaxPayer("11111111");
            Assert.False(unknown.TaxpayerValidity);
            Assert.Null(unknown.TaxpayerData);
        }

        [Fact]
        public void RefusedPasswordRaisesProtocolErrorThenNavErrorException()
        {
            // 128 characters, the length of a SHA-512 hex string, but not the registered user's
            // value, so NAV refuses the login.
            v3.Settings.TesztJelszo = new string('0', 128);
            ProtocolErrorEventArgs raised = null;
            v3.ProtocolErrorDelegate handler = e => raised = e;
            // The handler is attached to a static event and removed in finally, so it never
            // outlives this test even when an assertion fails.
            v3.ProtocolError += handler;
            try
            {
                var ex = Assert.Throws<NavErrorException>(() => v3.TokenExchange());
                Assert.Equal("INVALID_SECURITY_USER", ex.ErrorCode);
                Assert.Equal(FunctionCodeType.ERROR, ex.FuncCode);
            }
            finally
            {
                v3.ProtocolError -= handler;
            }

            // raised is already set at this point because Send raises the event before throwing.
            Assert.Equal(InvoiceStatusTypeExtended.CommunicationError, raised.Status);
            Assert.Contains("A kérésben hibás a login + passwordHash pár", raised.ErrorMessage);
            // The error message is a JSON object, and its megoldasJavaslat field is read here.
            Assert.StartsWith("Számos esetben jelentkezhet", (string)JObject.Parse(raised.ErrorMessage)["megoldasJavaslat"]);
        }

        [Fact]
        public void InvoiceTheClientCannotIndexIsReportedAndLeftOutAndAFailedRunLeavesNoHandlers()
        {
            // Storing the index of SZ-2026-1 fails in this client.
            var client = new FailingClient("SZ-2026-1");
            client.Outbound.AddRange(new[] { Invoice("SZ-2026-1"), Invoice("SZ-2026-2"), Invoice("SZ-2026-3") });

            // Both of the client's failures are InvalidOperationException; the test only requires
            // that one escapes SendAndReceive.
            Assert.Throws<InvalidOperationException>(() => new Bejelentes(client).SendAndReceive());

            // The invoice whose index could not be stored is reported through NavError and is left
            // out of Delivered.
            Assert.Equal(new[] { "SZ-2026-1" }, client.Errors);
            Assert.Equal(new[] { "SZ-2026-2", "SZ-2026-3" }, client.Delivered); // each in a message of its own, as index 1
            // Provokes a protocol error after the run has ended, so any handler the run left
            // attached would raise ProtocolErrors.
            v3.Settings.TesztJelszo = new string('0', 128);
            Assert.Throws<NavErrorException>(() => v3.TokenExchange());
            Assert.Equal(0, client.ProtocolErrors); // the failed run unsubscribed its client
        }

        /// <summary>
        /// Egy számla indexét nem tudja tárolni, a folyamatban lévő számlák lekérdezésénél hibát dob
        /// </summary>
        private sealed class FailingClient : IClient
        {
            private readonly string _unindexable;

            public FailingClient(string unindexable) => _unindexable = unindexable;

            /// <summary>
            /// GetOutboundInvoices hands these to the run in list order through e.AddInvoice.
            /// </summary>
            public List<InvoiceOperationType> Outbound { get; } = new List<InvoiceOperationType>();
            public List<string> Errors { get; } = new List<string>();
            public List<string> Delivered { get; } = new List<string>();
            public int ProtocolErrors { get; private set; }

            public void NavError(NavErrorEventArgs e) => Errors.AddRange(e.InvoiceNumbers);
            public void NavStatusUpdated(NavStatusUpdatedEventArgs e) => Delivered.AddRange(e.InvoiceNumbers);
            public void InvoiceIndexed(InvoiceIndexedEventArgs e)
            {
                if (e.InvoiceNumber == _unindexable)
                    throw new InvalidOperationException("Az index nem tárolható");
            }
            public void GetOutboundInvoices(GetOutboundInvoicesEventArgs e) => Outbound.ForEach(e.AddInvoice);
            public void GetOutboundAnnulments(OutboundAnnulmentEventArgs e) { }
            /// <summary>
            /// Always throws, which makes every SendAndReceive with this client fail.
            /// </summary>
            public void GetPendingInvoices(PendingInvoicesEventArgs e) => throw new InvalidOperationException("Az adatbázis nem érhető el");
            public void UpdatePendingInvoices(PendingInvoicesEventArgs e) { }
            public void ProtocolError(ProtocolErrorEventArgs e) => ProtocolErrors++;
        }
    }
}
