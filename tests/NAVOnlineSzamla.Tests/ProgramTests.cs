/*
 * Runs the CLI's Program.Main end to end against a temporary InvoiceDatabase and a StubServer that
 * takes ProcessingSeconds to process, then reads outcomes from the database tables and from the
 * requests the server recorded. A first run sends the pending invoices; after waiting past the
 * processing time, a second run queries their status and writes NavStatus and NavErrors back.
 * Tests cover batching, storno and annulment, a settings fault stopping the run, and a refused
 * password, and check every recorded request and embedded invoice or annulment against NAV's XSD
 * files.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using System.Xml.Schema;
using NAV.Online.Szamla.CLI;
using Xunit;

namespace NAVOnlineSzamla.Tests
{
    /// <summary>
    /// A program indításai (Program.Main) a szállított navonline.json-nal és sémával, az Access ODBC és a NAV helyettesítőjével
    /// </summary>
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// The server's processing time; each wait adds 0.2 s so the second run finds processing
        /// finished.
        /// </summary>
        private const double ProcessingSeconds = 2;
        private static readonly XNamespace Api = "http://schemas.nav.gov.hu/OSA/3.0/api";
        private static readonly XNamespace Data = "http://schemas.nav.gov.hu/OSA/3.0/data";
        private readonly StubServer _server = new StubServer(ProcessingSeconds);

        public void Dispose() => _server.Dispose();

        /// <summary>
        /// The database path and server URL always come first, and a test's own arguments follow
        /// them, e.g. "--SzamlaPerKerelem=2".
        /// </summary>
        private int Run(InvoiceDatabase db, params string[] args) =>
            Program.Main(new[] { "--db=" + db.Path, "--NavUrl=" + _server.Url }.Concat(args).ToArray());

        /// <summary>
        /// Küldés, majd a NAV feldolgozása után egy újabb futás státuszlekérdezése
        /// </summary>
        private void RunTwice(InvoiceDatabase db)
        {
            Assert.Equal(0, Run(db));
            Thread.Sleep(TimeSpan.FromSeconds(ProcessingSeconds + 0.2));
            Assert.Equal(0, Run(db));
        }

        /// <summary>
        /// Picks recorded requests by root element name in the API namespace and returns their XML
        /// text.
        /// </summary>
        private string[] Requests(string name) => _server.Stub.Requests.Where(r => r.Name == Api + name).Select(r => r.ToString()).ToArray();

        [Fact]
        public void InvoicesGoInBatchesAndNavsOutcomeIsWrittenBack()
        {
            // A separate database sends SZ-3 first on the same server, so the number is already
            // taken when the second database sends its own SZ-3.
            using (var earlier = new InvoiceDatabase())
            {
                earlier.AddInvoice(1, "SZ-3", 1000, 1000);
                RunTwice(earlier);
                Assert.Equal("5", earlier.Execute("select NavStatus from szamla"));
            }
            using var db = new InvoiceDatabase();
            db.AddInvoice(1, "SZ-1", 1000, 1000);
            db.Execute("update szamla set CustomerPostalCode = null where szamlasor = 1;"); // a vevő címe irányítószám nélkül
            db.AddInvoice(2, "SZ-2", 1000, 900);
            db.AddInvoice(3, "SZ-3", 1000, 1000);

            // With two invoices per request, SZ-1 and SZ-2 go together as indexes 1 and 2, and
            // SZ-3 goes alone as index 1 in another transaction.
            Assert.Equal(0, Run(db, "--SzamlaPerKerelem=2"));

            var sent = db.Rows("select NavStatus, LastTransactionId, LastTransactionIndex from szamla order by szamlasor");
            Assert.All(sent, r => Assert.Equal("3", r[0])); // NAV received them and is processing them
            Assert.Equal(new[] { "1", "2", "1" }, sent.Select(r => r[2]));
            Assert.Equal(sent[0][1], sent[1][1]);
            Assert.NotEqual(sent[0][1], sent[2][1]);
            // One ManageInvoiceRequest belongs to the earlier database, hence the minus one.
            Assert.Equal(2, Requests("ManageInvoiceRequest").Length - 1);

            Thread.Sleep(TimeSpan.FromSeconds(ProcessingSeconds + 0.2));
            Assert.Equal(0, Run(db));

            // SZ-1 gets 5 even without a postal code, SZ-2 gets 6 because its line net 900 differs
            // from the invoice net 1000, and SZ-3 gets 7 because its number was taken.
            Assert.Equal(new[] { "5", "6", "7" }, db.Rows("select NavStatus from szamla order by szamlasor").Select(r => r[0]));
            // sqlite3 prints null as an empty string, so "" means no message was stored.
            Assert.Equal("", db.Execute("select NavErrors from szamla where szamlasor = 1"));
            Assert.Contains("eltér a számla nettó összegétől", db.Execute("select NavErrors from szamla where szamlasor = 2"));
            Assert.Contains("nem egyedi számlasorszám", db.Execute("select NavErrors from szamla where szamlasor = 3"));
        }

        [Fact]
        public void StornoAndAnnulmentOfAcceptedInvoicesAreSentOnceAndValidAgainstNavsSchemas()
        {
            using var db = new InvoiceDatabase();
            // SZ-10 has a line net of 900 against 1000, SZ-20 matches; the first RunTwice sends
            // and settles both.
            db.AddInvoice(1, "SZ-10", 1000, 900);
            db.AddInvoice(2, "SZ-20", 1000, 1000);
            RunTwice(db);
            // Snapshot used to prove the annulment leaves the invoice's own row unchanged.
            string invoice = db.Execute("select NavStatus, NavErrors, LastTransactionId from szamla where invoicenumber = 'SZ-10'");
            // A storno of SZ-20 with negated amounts; giving original sets storno to 1.
            db.AddInvoice(3, "SZ-21", -1000, -1000, original: "SZ-20");
            db.Execute("insert into ervenytelenites (invoicenumber, kod, ok) values ('SZ-10', 'ERRATIC_DATA', 'Hibás számlaadat');");

            RunTwice(db);

            Assert.Equal("5", db.Execute("select NavStatus from szamla where invoicenumber = 'SZ-21'"));
            Assert.StartsWith("6|", invoice); // the annulled invoice's row keeps its own outcome
            Assert.Equal(invoice, db.Execute("select NavStatus, NavErrors, LastTransactionId from szamla where invoicenumber = 'SZ-10'"));
            var annulment = db.Rows("select NavStatus, LastTransactionId, LastTransactionIndex from ervenytelenites").Single();
            Assert.Equal("5", annulment[0]);
            Assert.NotEqual("", annulment[1]);
            // The annulment travels in a transaction of its own, not the invoice's.
            Assert.DoesNotContain(annulment[1], invoice);
            Assert.Equal("1", annulment[2]);
            // After two full RunTwice calls exactly one annulment request exists, so an accepted
            // annulment is not sent again.
            Assert.Single(Requests("ManageAnnulmentRequest"));
            // The operation element and its code element share the name invoiceOperation, so only
            // an element with such a child is an operation; Single also proves the last request
            // carries only the storno.
            var storno = XElement.Parse(Requests("ManageInvoiceRequest").Last()).Descendants(Api + "invoiceOperation").Single(o => o.Element(Api + "invoiceOperation") != null);
            Assert.Equal("STORNO", storno.Element(Api + "invoiceOperation").Value);
            // invoiceData holds the invoice XML in base64, decoded here to reach its reference to
            // the original.
            var reference = XElement.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(storno.Element(Api + "invoiceData").Value))).Descendants(Data + "invoiceReference").Single();
            Assert.Equal("SZ-20", reference.Element(Data + "originalInvoiceNumber").Value);
            Assert.Equal("false", reference.Element(Data + "modifyWithoutMaster").Value);

            var schemas = NavSchemas();
            // Every recorded request is checked, including token exchanges and status queries.
            foreach (var request in _server.Stub.Requests)
            {
                Validate(schemas, request);
                foreach (var content in request.Descendants().Where(e => e.Name == Api + "invoiceData" || e.Name == Api + "invoiceAnnulment"))
                    Validate(schemas, XElement.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(content.Value))));
            }
        }

        [Fact]
        public void EmptyMandatorySettingEndsTheRunBeforeAnythingIsSent()
        {
            using var db = new InvoiceDatabase();
            db.AddInvoice(1, "SZ-1", 1000, 1000);

            // An empty Nev fails the settings check, giving a non-zero exit with no request sent
            // and the invoice still at status 1.
            Assert.NotEqual(0, Run(db, "--Nev="));

            Assert.Empty(_server.Stub.Requests);
            Assert.Equal("1", db.Execute("select NavStatus from szamla"));
        }

        [Fact]
        public void RefusedPasswordMarksTheInvoicesCommunicationError()
        {
            using var db = new InvoiceDatabase();
            db.AddInvoice(1, "SZ-1", 1000, 1000);

            // The exit code is not checked; only the database state and recorded requests matter.
            Run(db, "--TesztJelszo=" + new string('0', 128));

            // The failed token exchange marks the invoice 8 and no ManageInvoiceRequest is ever
            // sent.
            Assert.Equal("8", db.Execute("select NavStatus from szamla"));
            Assert.Contains("exchangeToken", db.Execute("select NavErrors from szamla"));
            Assert.Empty(Requests("ManageInvoiceRequest"));
        }

        /// <summary>
        /// NAV sémái a ../shared/nav-xsd mappából
        /// </summary>
        private static XmlSchemaSet NavSchemas()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            // Climbs from the output directory until shared/nav-xsd is found, and throws once the
            // filesystem root has no parent.
            while (!Directory.Exists(Path.Combine(dir.FullName, "shared", "nav-xsd")))
                dir = dir.Parent ?? throw new DirectoryNotFoundException("shared/nav-xsd");
            var schemas = new XmlSchemaSet();
            foreach (var name in new[] { "common", "invoiceBase", "invoiceData", "invoiceAnnulment", "invoiceApi" })
                schemas.Add(null, Path.Combine(dir.FullName, "shared", "nav-xsd", name + ".xsd"));
            return schemas;
        }

        private static void Validate(XmlSchemaSet schemas, XElement element)
        {
            // A copy is validated as the root of a new document, leaving the recorded element
            // untouched; any validation event, warnings included, fails the test.
            new XDocument(new XElement(element)).Validate(schemas, (_, e) => Assert.Fail($"{element.Name.LocalName}: {e.Message}"));
        }
    }
}
