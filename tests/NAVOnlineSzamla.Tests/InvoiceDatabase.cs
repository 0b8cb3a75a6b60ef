/*
 * Gives each test a throwaway SQLite database file in the temp directory, created from the
 * navonline.sql schema copied next to the test binaries plus one operator row. All access goes
 * through the sqlite3 command-line tool: Execute starts a new sqlite3 process per call and pipes
 * the SQL into it, AddInvoice and Rows build on Execute, and Dispose deletes the file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace NAVOnlineSzamla.Tests
{
    /// <summary>
    /// A program mellé szállított sémából (navonline.sql) létrehozott ideiglenes SQLite adatbázis, a sqlite3 paranccsal
    /// </summary>
    sealed class InvoiceDatabase : IDisposable
    {
        /// <summary>
        /// Appended to the schema script, so the operator row is inserted in the same sqlite3 run
        /// that creates the tables.
        /// </summary>
        public const string Supplier = "insert into uzemelteto values ('Üzemeltető Kft.', '12345678-2-42', null, null, '11111111-22222222-33333333', 'HU', '1011', 'Budapest', 'Fő utca 1.');";

        public InvoiceDatabase()
        {
            // A GUID in the name keeps two instances from ever sharing a file.
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), $"navonline-{Guid.NewGuid():N}.db");
            Execute(File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "navonline.sql")) + Supplier);
        }

        public string Path { get; }

        /// <summary>
        /// Egy számla egy tétellel; a tétel nettó összege a számla nettó összegétől eltérhet
        /// </summary>
        public void AddInvoice(int id, string number, decimal net, decimal lineNet, string original = null)
        {
            // Amounts carry 27% VAT and the line has quantity 10, so net 1000 with lineNet 900
            // gives VAT 270, gross 1270, unit price 90; without original both the original number
            // and storno are null, otherwise storno is 1.
            Execute($@"insert into szamla (szamlasor, invoicenumber, OriginalInvoiceNumber, storno, InvoiceIssueDate, PaymentMethod, InvoiceNetAmount, InvoiceVatAmount, InvoiceGrossAmount,
                           CustomerName, CustomerTaxNumber, CustomerCountryCode, CustomerPostalCode, CustomerCity, CustomerAdditionalAddressDetail)
                       values ({id}, '{number}', {(original == null ? "null, null" : $"'{original}', 1")}, '2026-12-01', 'TRANSFER', {net}, {net * 0.27m}, {net * 1.27m},
                           'Vevő Bt.', '87654321-2-13', 'HU', '2000', 'Szentendre', 'Duna korzó 5.');
                       insert into szamlatetel (szamlasor, LineNumber, LineDescription, Quantity, UnitOfMeasure, UnitPrice, LineNetAmount, LineVatAmount, LineGrossAmountNormal)
                       values ({id}, 1, 'Csavar', 10, 'db', {lineNet / 10}, {lineNet}, {lineNet * 0.27m}, {lineNet * 1.27m});");
        }

        public string Execute(string sql)
        {
            // The "|" separator lets Rows split columns; sqlite3 creates the database file on its
            // first call.
            var info = new ProcessStartInfo("sqlite3", new[] { "-separator", "|", Path }) { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            using var process = Process.Start(info);
            process.StandardInput.Write(sql);
            // Closing standard input ends the script, so sqlite3 runs it and exits.
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            string error = process.StandardError.ReadToEnd();
            process.WaitForExit();
            // A failing statement makes sqlite3 exit non-zero, and its error text becomes the
            // exception message.
            if (process.ExitCode != 0)
                throw new InvalidOperationException(error);
            // Only trailing newlines go, so a one-value query returns e.g. "5" and a null or empty
            // result returns "".
            return output.TrimEnd('\n');
        }

        /// <summary>
        /// Egy lekérdezés sorai, oszloponként
        /// </summary>
        public string[][] Rows(string sql) => Execute(sql).Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(r => r.Split('|')).ToArray();

        public void Dispose() => File.Delete(Path);
    }
}
