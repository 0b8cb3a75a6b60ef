/*
 * Reads invoice data over ODBC with SQL text taken from configuration, builds invoice and
 * annulment operations from the rows, and writes status, error and transaction details back to the
 * source tables. Every query runs through Connect, which opens a fresh connection, and Execute,
 * which binds positional "?" parameters. The event handlers follow one pattern: select the src
 * table name and szamlasor row key for the given invoice numbers, then run an update built from
 * them on the same connection. Outbound invoices are assembled top-down: GetInvoiceOperation →
 * GetInvoiceData → GetInvoice, whose head, summary, line and product fee builders each run their
 * own queries keyed by invoice number. Each stored query is expanded once, in the constructor, so
 * configured queries can embed each other and the numeric NAV status values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Linq;
using Microsoft.Extensions.Configuration;
using NavStatus = NAV.Online.Szamla.InvoiceStatusTypeExtended;
using NAV.Online.Szamla.CLI.Events;
using NAV.Online.Szamla.Model.v3.API;
using NAV.Online.Szamla.Model.v3.Annulment;
using NAV.Online.Szamla.Model.v3.Base;
using NAV.Online.Szamla.Model.v3.Data;
using NLog;

namespace NAV.Online.Szamla.CLI.Clients
{
    public class ODBCClient : IClient
    {
        /// <summary>
        /// One shared NLog logger for all instances; most builders log an [E] entry and an [X] exit
        /// trace line around their work.
        /// </summary>
        private static readonly Logger Logger = NLog.LogManager.GetLogger("nav-online");
        /// <summary>
        /// Settings.Nev is only used as the bracketed prefix of trace messages in this class.
        /// </summary>
        private static ISettings Settings => Nav.Online.Szamla.v3.Settings;
        /// <summary>
        /// ODBC Dbq value read from the "db" configuration key; GetConnectionString converts its
        /// forward slashes to backslashes.
        /// </summary>
        private readonly string _db;
        private readonly string _driver;
        /// <summary>
        /// Base invoice query; the update handlers wrap it as a subquery and read src, szamlasor
        /// and invoicenumber from it. Other queries can embed it through the :SzamlaQuery: tag.
        /// </summary>
        private readonly string _szamlaQuery;
        private readonly string _kuldendoSzamlakQuery;
        private readonly string _ervenytelenitendoSzamlakQuery;
        private readonly string _lekerdezendoSzamlakQuery;
        private readonly string _invoiceDataQuery;
        private readonly string _customerInfoQuery;
        private readonly string _supplierInfoQuery;
        private readonly string _lineQuery;
        private readonly string _lineProductFeeContentQuery;
        private readonly string _productCodeQuery;
        private readonly string _summaryByVatRateQuery;
        private readonly string _productFeeSummaryQuery;
        private readonly string _productFeeDataQuery;

        /// <summary>
        /// A missing Queries:* key gives ReplaceTags a null source, and the .Replace call on it
        /// throws, so every query key must be present.
        /// </summary>
        public ODBCClient(IConfigurationRoot config)
        {
            _driver = config["Driver"];
            _db = config["db"];
            // Assignment order matters: ReplaceTags inlines the current values of _szamlaQuery,
            // _lineQuery and _lineProductFeeContentQuery, so a query can only embed stored queries
            // that were assigned before it.
            _szamlaQuery = ReplaceTags(config["Queries:SzamlaQuery"]);

            _kuldendoSzamlakQuery = ReplaceTags(config["Queries:KuldendoSzamlakQuery"]);
            _ervenytelenitendoSzamlakQuery = ReplaceTags(config["Queries:ErvenytelenitendoSzamlakQuery"]);
            _lekerdezendoSzamlakQuery = ReplaceTags(config["Queries:LekerdezendoSzamlakQuery"]);
            _invoiceDataQuery = ReplaceTags(config["Queries:InvoiceDataQuery"]);
            _customerInfoQuery = ReplaceTags(config["Queries:CustomerInfoQuery"]);
            _supplierInfoQuery = ReplaceTags(config["Queries:SupplierInfoQuery"]);
            _lineQuery = ReplaceTags(config["Queries:LineQuery"]);
            _lineProductFeeContentQuery = ReplaceTags(config["Queries:LineProductFeeContentQuery"]);
            _productCodeQuery = ReplaceTags(config["Queries:ProductCodeQuery"]);
            _summaryByVatRateQuery = ReplaceTags(config["Queries:SummaryByVatRateQuery"]);
            _productFeeSummaryQuery = ReplaceTags(config["Queries:ProductFeeSummaryQuery"]);
            _productFeeDataQuery = ReplaceTags(config["Queries:ProductFeeDataQuery"]);
            
        }

        /// <summary>
        /// Expands tags in a configured query by plain string substitution. Query tags are replaced
        /// with the stored query text, and status tags with the integer value of the matching
        /// InvoiceStatusTypeExtended member. For example, ":SzamlaNavStatusz.Saved:" becomes the
        /// decimal string of (int)NavStatus.Saved. String.Replace with a null replacement deletes
        /// the tag, which is what happens for a query field that has not been assigned yet.
        /// </summary>
        private string ReplaceTags(string source)
        {
            return source
                .Replace(":SzamlaQuery:", _szamlaQuery)
                .Replace(":LineQuery:", _lineQuery)
                .Replace(":LineProductFeeContentQuery:", _lineProductFeeContentQuery)

                .Replace(":SzamlaNavStatusz.Send:", ((int) NavStatus.Send).ToString())
                .Replace(":SzamlaNavStatusz.Received:", ((int) NavStatus.Received).ToString())
                .Replace(":SzamlaNavStatusz.Delivered:", ((int) NavStatus.Delivered).ToString())
                .Replace(":SzamlaNavStatusz.Processing:", ((int) NavStatus.Processing).ToString())
                .Replace(":SzamlaNavStatusz.Saved:", ((int) NavStatus.Saved).ToString());
        }

        /// <summary>
        /// Builds the list for an SQL IN clause with one "?" per value, in order, for example "?,
        /// ?, ?" for three invoice numbers. An empty array gives "''", so the clause "in ('')"
        /// stays valid SQL and binds no parameters.
        /// </summary>
        private static string Placeholders(object[] values)
        {
            return values.Length == 0 ? "''" : string.Join(", ", values.Select(_ => "?"));
        }

        /// <summary>
        /// Passing the path through the builder's Add call, and not concatenating it, lets
        /// OdbcConnectionStringBuilder quote the value if it contains separators. For example,
        /// "C:/data/file" is stored as "C:\data\file".
        /// </summary>
        private DbConnectionStringBuilder GetConnectionString(string driver, string dbq)
        {
            var sb = new OdbcConnectionStringBuilder
            {
                Driver = driver
            };
            sb.Add("Dbq", dbq.Replace("/", "\\"));
            return sb;
        }

        /// <summary>
        /// Runs the actions on a newly opened connection and disposes the connection afterwards.
        /// Any exception from opening or from the actions is logged and not rethrown, so callers
        /// continue with whatever their captured variables held, for example a null row or table.
        /// </summary>
        private void Connect(string driver, string dbq, Action<IDbConnection> actions)
        {
            using (IDbConnection db = new OdbcConnection(GetConnectionString(driver, dbq).ToString()))
            {
                try
                {
                    db.Open();
                    actions(db);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
                finally
                {
                    db.Close();
                }
            }
        }

        /// <summary>
        /// Commits only after the actions finish without throwing. On any exception it rolls back
        /// and rethrows, so the caller's Connect logs the original error.
        /// </summary>
        private void Transaction(IDbConnection db, Action<IDbTransaction> actions,
            IsolationLevel isolationLevel = IsolationLevel.Unspecified)
        {
            using (IDbTransaction transaction = db.BeginTransaction(isolationLevel))
            {
                try
                {
                    actions(transaction);
                    transaction.Commit();
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Convenience overload for queries without parameters; it forwards an empty value array.
        /// </summary>
        private void Execute(IDbConnection db, string query, Action<IDbCommand> process = null,
            IDbTransaction transaction = null)
        {
            Execute(db, query, Array.Empty<object>(), process, transaction);
        }

        /// <summary>
        /// Each value becomes one unnamed parameter, and ODBC binds them in order to the "?"
        /// markers. The values array must therefore match the placeholders one-to-one and in
        /// sequence, and a null value is sent as DBNull. With no process callback the statement
        /// runs as a non-query; otherwise the callback receives the prepared command and must
        /// finish reading before it returns, because the command is disposed right after.
        /// </summary>
        private void Execute(IDbConnection db, string query, object[] values, Action<IDbCommand> process = null,
            IDbTransaction transaction = null)
        {
            if (process == null)
                Logger.Trace(
                    "Execute(db={0}, query={1}, process={2}, transaction={3})",
                    db.ConnectionString, query, process == null, transaction == null);

            using (IDbCommand cmd = db.CreateCommand())
            {
                cmd.Transaction = transaction;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = query;
                foreach (object value in values)
                {
                    IDbDataParameter parameter = cmd.CreateParameter();
                    // ADO.NET parameters need DBNull.Value, not a C# null, to send SQL NULL.
                    parameter.Value = value ?? DBNull.Value;
                    cmd.Parameters.Add(parameter);
                }
                if (process == null)
                {
                    cmd.ExecuteNonQuery();
                    Logger.Trace("Executing query: {0}", query);
                }
                else
                {
                    Logger.Trace("Processing query: {0}", query);
                    process(cmd);
                }
            }
        }

        private void ForData(IDbConnection db, string query, Action<DataRow> process,
            IDbTransaction transaction = null)
        {
            ForData(db, query, Array.Empty<object>(), process, transaction);
        }

        /// <summary>
        /// Loads the whole result into a DataTable before calling process on any row. The reader is
        /// therefore fully read by the time a callback runs, and the callbacks in the update
        /// handlers can run further commands on the same connection.
        /// </summary>
        private void ForData(IDbConnection db, string query, object[] values, Action<DataRow> process,
            IDbTransaction transaction = null)
        {
            Execute(db, query, values, cmd =>
            {
                using (var dt = new DataTable())
                {
                    dt.Load(cmd.ExecuteReader());
                    Logger.Trace("{0} rows loaded.", dt.Rows.Count);
                    foreach (DataRow row in dt.Rows)
                        process(row);
                }
            }, transaction);
        }

        /// <summary>
        /// Same as the overload above, but it opens its own connection through Connect, so failures
        /// are logged there and not thrown to the caller.
        /// </summary>
        private void ForData(string query, Action<DataRow> process, IDbTransaction transaction = null)
        {
            Connect(_driver, _db, db =>
            {
                Execute(db, query, cmd =>
                {
                    using (var dt = new DataTable())
                    {
                        dt.Load(cmd.ExecuteReader());
                        foreach (DataRow row in dt.Rows)
                            process(row);
                    }
                }, transaction);
            });
        }

        private DataRow GetRow(string query)
        {
            return GetRow(query, Array.Empty<object>());
        }

        /// <summary>
        /// Returns the first row of the result, or null. When the query yields no rows, Rows[0]
        /// throws, Connect logs the exception and the captured row stays null. Callers that index
        /// the result directly then fail with a NullReferenceException.
        /// </summary>
        private DataRow GetRow(string query, params object[] values)
        {
            DataRow row = null;
            Connect(_driver, _db, db =>
            {
                Execute(db, query, values, cmd =>
                {
                    var dt = new DataTable();
                    dt.Load(cmd.ExecuteReader());
                    row = dt.Rows[0];
                });
            });
            return row;
        }

        private DataTable GetTable(string query)
        {
            return GetTable(query, Array.Empty<object>());
        }

        /// <summary>
        /// Opens its own connection per call. On a failed query it returns null; on an empty result
        /// it returns an empty table.
        /// </summary>
        private DataTable GetTable(string query, params object[] values)
        {
            DataTable table = null;
            Connect(_driver, _db, db =>
            {
                Execute(db, query, values, cmd =>
                {
                    table = new DataTable();
                    table.Load(cmd.ExecuteReader());
                });
            });

            return table;
        }

        #region Implementations

        /// <summary>
        /// Stores the error message and the event's status on every source row of the given
        /// invoices. The select groups by src, szamlasor and invoicenumber, so each row key is
        /// updated once even if the invoice query returns it several times. src is a table name and
        /// cannot be a parameter, so it is formatted into the SQL text together with the integer
        /// status and the row key; only the message is bound. For example, src "Szamla", status 5
        /// and szamlasor 12 give "update Szamla set NavStatus = 5, NavErrors = ? where szamlasor =
        /// 12".
        /// </summary>
        public void NavError(NavErrorEventArgs e)
        {
            object[] invoices = e.InvoiceNumbers.Cast<object>().ToArray();
            string selectQuery =
                $"select src, szamlasor, invoicenumber from({_szamlaQuery}) where invoicenumber in ({Placeholders(invoices)}) group by src, szamlasor, invoicenumber";
            string updateQuery = @"update {0} set NavStatus = {1}, NavErrors = ? where szamlasor = {2}";
            Connect(_driver, _db, db =>
            {
                ForData(db, selectQuery, invoices, row =>
                {
                    string query = string.Format(
                        updateQuery, row["src"], (int) e.Status, row["szamlasor"]);
                    Execute(db, query, new object[] {e.ErrorMessage});
                });
            });
        }

        /// <summary>
        /// Same select-then-update sequence as NavError, applied to the status and message of a
        /// protocol error event.
        /// </summary>
        public void ProtocolError(ProtocolErrorEventArgs e)
        {
            object[] invoices = e.InvoiceNumbers.Cast<object>().ToArray();
            string selectQuery =
                $"select src, szamlasor, invoicenumber from({_szamlaQuery}) where invoicenumber in ({Placeholders(invoices)}) group by src, szamlasor, invoicenumber";
            string updateQuery = @"update {0} set NavStatus = {1}, NavErrors = ? where szamlasor = {2}";
            Connect(_driver, _db, db =>
            {
                ForData(db, selectQuery, invoices, row =>
                {
                    string query = string.Format(
                        updateQuery, row["src"], (int) e.Status, row["szamlasor"]);
                    Execute(db, query, new object[] {e.ErrorMessage});
                });
            });
        }

        /// <summary>
        /// Same pattern as NavError, but the bound parameter is the transaction id, stored in
        /// LastTransactionId together with the new status.
        /// </summary>
        public void NavStatusUpdated(NavStatusUpdatedEventArgs e)
        {
            object[] invoices = e.InvoiceNumbers.Cast<object>().ToArray();
            string selectQuery =
                $"select src, szamlasor, invoicenumber from({_szamlaQuery}) where invoicenumber in ({Placeholders(invoices)}) group by src, szamlasor, invoicenumber";
            string updateQuery =
                @"update {0} set NavStatus = {1}, LastTransactionId = ? where szamlasor = {2}";
            Connect(_driver, _db, db =>
            {
                ForData(db, selectQuery, invoices, row =>
                {
                    string query = string.Format(
                        updateQuery, row["src"], (int) e.Status, row["szamlasor"]);
                    Execute(db, query, new object[] {e.TransactionId});
                });
            });
        }

        /// <summary>
        /// Only the first matching row is updated ("top 1"), and the index is concatenated into the
        /// SQL as its numeric string. For example, index 3 gives "LastTransactionIndex = 3". With
        /// no matching row, nothing is updated.
        /// </summary>
        public void InvoiceIndexed(InvoiceIndexedEventArgs e)
        {
            string selectQuery = $"select top 1 src, szamlasor from({_szamlaQuery}) where invoicenumber = ?";
            string updateQuery =
                @"update {0} set LastTransactionIndex = " + e.Index + " where szamlasor = {1}";
            Connect(_driver, _db, db =>
            {
                ForData(db, selectQuery, new object[] {e.InvoiceNumber}, row =>
                {
                    string query = string.Format(
                        updateQuery, row["src"], row["szamlasor"]);
                    Execute(db, query);
                });
            });
        }

        /// <summary>
        /// Every row of the KuldendoSzamlakQuery becomes one invoice operation. Building an
        /// operation runs several more queries per invoice, each on its own connection, while the
        /// outer connection stays open.
        /// </summary>
        public void GetOutboundInvoices(GetOutboundInvoicesEventArgs e)
        {
            Connect(_driver, _db, db =>
            {
                ForData(db, _kuldendoSzamlakQuery, row => e.AddInvoice(GetInvoiceOperation(row)));
            });
        }

        /// <summary>
        /// Each row of the ErvenytelenitendoSzamlakQuery must carry invoicenumber, kod and ok,
        /// which GetAnnulmentOperation reads directly.
        /// </summary>
        public void GetOutboundAnnulments(OutboundAnnulmentEventArgs e)
        {
            Connect(_driver, _db, db =>
            {
                ForData(db, _ervenytelenitendoSzamlakQuery,
                    row => e.AddSzamla(GetAnnulmentOperation(row)));
            });
        }

        /// <summary>
        /// invoicenumber and LastTransactionId are unboxed with (string) and LastTransactionIndex
        /// with (int), so those columns must have exactly those types and must not be NULL.
        /// NavStatus goes through Convert.ToInt32, which accepts any numeric column type.
        /// </summary>
        public void GetPendingInvoices(PendingInvoicesEventArgs e)
        {
            Connect(_driver, _db, db =>
            {
                ForData(db, _lekerdezendoSzamlakQuery,
                    row => e.AddInvoice(new InvoiceInfo((string) row["invoicenumber"], (string) row["LastTransactionId"],
                        (int) row["LastTransactionIndex"]) { Status = (NavStatus) Convert.ToInt32(row["NavStatus"]) }));
            });
        }

        /// <summary>
        /// Writes each invoice's queried status and its joined messages back to the source rows.
        /// Rows whose invoice number has no InvoiceInfo in the event are logged and skipped.
        /// </summary>
        public void UpdatePendingInvoices(PendingInvoicesEventArgs e)
        {
            Logger.Debug("[E] Nav_LekerdezesEredmenyek()");
            object[] invoices = e.InvoiceNumbers.Cast<object>().ToArray();
            string selectQuery =
                $"select src, szamlasor, invoicenumber from({_szamlaQuery}) where invoicenumber in ({Placeholders(invoices)}) group by src, szamlasor, invoicenumber";
            string updateQuery = @"update {0} set NavStatus = {1}, NavErrors = ? where szamlasor = {2}";
            Connect(_driver, _db, db =>
            {
                Logger.Debug($"Exec: {selectQuery}");
                ForData(db, selectQuery, invoices, row =>
                {
                    Logger.Debug($"Find: {row["invoicenumber"]}");
                    // FirstOrDefault takes the first InvoiceInfo with that number if the event
                    // holds duplicates, and the (string) cast requires invoicenumber to be a text
                    // column.
                    InvoiceInfo info = e.InvoiceInfos.FirstOrDefault(a => a.InvoiceNumber == (string) row["invoicenumber"]);
                    if (info == null)
                    {
                        Logger.Debug("Not Found!");
                        return;
                    }

                    // Messages are stored as one CRLF-separated string. For example, two messages
                    // "a" and "b" become "a\r\nb".
                    string messages = string.Join("\r\n", info.Messages);
                    string query = string.Format(
                        updateQuery, row["src"], (int) info.Status, row["szamlasor"]);

                    Logger.Debug($"Exec: {query}");
                    Execute(db, query, new object[] {messages});
                });
            });
            Logger.Debug("[X] Nav_LekerdezesEredmenyek()");
        }

        #endregion

        #region InvoiceOperation

        /// <summary>
        /// Produces the operation for one outbound invoice: it reads the invoice data row, decides
        /// between CREATE and STORNO, and stores the serialized invoice XML as UTF-8 bytes. GetRow
        /// opens a separate connection for each lookup.
        /// </summary>
        private InvoiceOperationType GetInvoiceOperation(DataRow row)
        {
            string invoiceNumber = (string) row["invoicenumber"];
            Logger.Trace("[{0}][E] GetInvoiceOperation(szamla = \"{1}\")", Settings.Nev, invoiceNumber);
            var op = new InvoiceOperationType();
            DataRow invoiceData = null;
            string isStorno = "";
            Connect(_driver, _db, db =>
            {
                string query = $"select * from ({_invoiceDataQuery}) where invoiceNumber = ?";
                invoiceData = GetRow(query, invoiceNumber);

                query = $"select max(storno) as isStorno from ({_szamlaQuery}) where invoicenumber = ?";
                // max(storno) over the invoice's rows is converted to text, so a NULL maximum
                // (DBNull) becomes "".
                isStorno = GetRow(query, invoiceNumber)[0].ToString();
            });

            // Only a NULL or empty maximum gives CREATE; any other value, including a numeric 0
            // that converts to "0", gives STORNO.
            op.InvoiceOperation = String.IsNullOrEmpty(isStorno)
                ? ManageInvoiceOperationType.CREATE
                : ManageInvoiceOperationType.STORNO;
            Logger.Trace("[{0}]Operation = \"{1}\")", Settings.Nev, Enum.GetName(typeof(ManageInvoiceOperationType), op.InvoiceOperation));
            op.InvoiceNumber = invoiceNumber;
            // invoiceData comes from GetRow and is null if the InvoiceDataQuery found no row for
            // this number.
            string xml = GetInvoiceXml(invoiceData, op.InvoiceOperation);
            op.InvoiceData = System.Text.Encoding.UTF8.GetBytes(xml);
            Logger.Trace("[{0}][X] GetInvoiceOperation(szamla = \"{1}\")", Settings.Nev, invoiceNumber);
            return op;
        }

        private string GetInvoiceXml(DataRow row, ManageInvoiceOperationType operation)
        {
            Logger.Trace("[{0}][E] GetNavSzamlaXml(szamla = \"{1}\")", Settings.Nev, row["invoicenumber"]);
            string xml = GetInvoiceData(row, operation).Serialize();
            Logger.Trace("[{0}][X] GetNavSzamlaXml(szamla = \"{1}\")", Settings.Nev, row["invoicenumber"]);

            return xml;
        }

        /// <summary>
        /// Wraps the single invoice built by GetInvoice in an InvoiceData root carrying the issue
        /// date and number.
        /// </summary>
        private InvoiceData GetInvoiceData(DataRow row, ManageInvoiceOperationType operation)
        {
            Logger.Trace("[{0}][E] GetNavSzamla(szamla = \"{1}\")", Settings.Nev, row["invoicenumber"]);
            var szamla = new InvoiceData
            {
                InvoiceIssueDate = Convert.ToDateTime(row["InvoiceIssueDate"]),
                InvoiceNumber = Convert.ToString(row["invoicenumber"])
            };
            szamla.InvoiceMain.Items.Add(GetInvoice(row, operation));
            Logger.Trace("[{0}][X] GetNavSzamla(szamla = \"{1}\")", Settings.Nev, row["invoicenumber"]);

            return szamla;
        }

        /// <summary>
        /// The reference, head, summary and product fee summary are built first; the lines are
        /// built after them. Each part runs its own queries.
        /// </summary>
        private InvoiceType GetInvoice(DataRow row, ManageInvoiceOperationType operation)
        {
            Logger.Trace("[{0}][E] GetInvoice(szamla = \"{1}\")", Settings.Nev, Convert.ToString(row["invoicenumber"]));
            var invoice = new InvoiceType
            {
                InvoiceReference = GetInvoiceReference(row),
                InvoiceHead = GetInvoiceHead(row),
                InvoiceSummary = GetInvoiceSummary(row),
                ProductFeeSummary = GetProductFeeSummary(row)
            };
            // ToList forces the line builder to run here, so all line queries finish before the
            // method returns.
            invoice.InvoiceLines.Lines = GetInvoiceLines(row, operation).ToList();
            Logger.Trace("[{0}][X] GetInvoice(szamla = \"{1}\")", Settings.Nev, Convert.ToString(row["invoicenumber"]));
            return invoice;
        }

        /// <summary>
        /// HUF amounts are the invoice-currency amounts times the exchange rate. A rate of 0 is
        /// treated as 1, so the HUF amounts then equal the original amounts. For example, a gross
        /// amount of 100 at rate 390 gives 39000, and at rate 0 gives 100. Every amount column must
        /// be non-NULL, because Convert.ToDecimal throws on DBNull.
        /// </summary>
        private SummaryType GetInvoiceSummary(DataRow row)
        {
            Logger.Trace("[{0}][E] GetInvoiceSummary(szamla = \"{1}\")", Settings.Nev, Convert.ToString(row["invoicenumber"]));
            decimal arfolyam = Convert.ToDecimal(row["ExchangeRate"]);
            if (arfolyam == decimal.Zero)
                arfolyam = decimal.One;
            var summary = new SummaryType
            {
                SummaryGrossData = new SummaryGrossDataType
                {
                    InvoiceGrossAmount = Convert.ToDecimal(row["InvoiceGrossAmount"]),
                    InvoiceGrossAmountHuf = Convert.ToDecimal(row["InvoiceGrossAmount"]) * arfolyam
                }
            };
            var normal = new SummaryNormalType
            {
                InvoiceNetAmount = Convert.ToDecimal(row["InvoiceNetAmount"]),
                InvoiceNetAmountHuf = Convert.ToDecimal(row["InvoiceNetAmount"]) * arfolyam,
                InvoiceVatAmount = Convert.ToDecimal(row["InvoiceVatAmount"]),
                InvoiceVatAmountHuf = Convert.ToDecimal(row["InvoiceVatAmount"]) * arfolyam,
                SummaryByVatRate = GetSummaryByVatRate(row).ToList()
            };
            summary.Items.Add(normal);

            Logger.Trace("[{0}][X] GetInvoiceSummary(szamla = \"{1}\")", Settings.Nev, Convert.ToString(row["invoicenumber"]));
            return summary;
        }

        /// <summary>
        /// Yields one summary entry per row of the SummaryByVatRateQuery for this invoice. When no
        /// rows come back, it yields a single entry with zero amounts and a 0.27 percentage value,
        /// so the list is never empty.
        /// </summary>
        private IEnumerable<SummaryByVatRateType> GetSummaryByVatRate(DataRow row)
        {
            Logger.Trace("[{0}][E] GetSummaryByVatRate(szamla = \"{1}\")", Settings.Nev, Convert.ToString(row["invoicenumber"]));
            decimal arfolyam = Convert.ToDecimal(row["ExchangeRate"]);
            if (arfolyam == decimal.Zero)
                arfolyam = decimal.One;
            string query =
                @"SELECT * from (" + _summaryByVatRateQuery + ") where invoicenumber = ?";
            var vatRates = GetTable(query, row["invoicenumber"]);
            if (vatRates.Rows.Count <= 0)
                yield return new SummaryByVatRateType
                {
                    VatRate = new VatRateType
                    {
                        Item = 0.27m,
                        ItemElementName = VatRateTypeItemChoices.percentageValue
                    },
                    VatRateNetData =
                    {
                        VatRateNetAmount = decimal.Zero,
                        VatRateNetAmountHuf = decimal.Zero
                    },
                    VatRateGrossData = new VatRateGrossDataType
                    {
                        VatRateGrossAmount = decimal.Zero,
                        VatRateGrossAmountHuf = decimal.Zero
                    },
                    VatRateVatData =
                    {
                        VatRateVatAmount = decimal.Zero,
                        VatRateVatAmountHuf = decimal.Zero
                    }
                };
            else
                foreach (DataRow sor in vatRates.Rows)
                {
                    yield return GetSummaryByVatRateLine(sor, arfolyam);
                }

            Logger.Trace("[{0}][X] GetSummaryByVatRate(szamla = \"{1}\")", Settings.Nev, Convert.ToString(row["invoicenumber"]));
        }

        /// <summary>
        /// Converts one VAT-rate row with the exchange rate already chosen by the caller, 1 when
        /// the invoice rate is 0. The rate itself comes from GetVatRate using the same VatCode and
        /// VatPercentage columns as the invoice lines.
        /// </summary>
        private SummaryByVatRateType GetSummaryByVatRateLine(DataRow sor, decimal arfolyam)
        {
            Logger.Trace(
                "[{0}][E] GetSummaryByVatRateLine(szamla = \"{1}\", sor = \"{2}\")",
                Settings.Nev);
            var line = new SummaryByVatRateType
            {
                VatRate = GetVatRate(sor),
                VatRateNetData =
                {
                    VatRateNetAmount = Convert.ToDecimal(sor["VatRateNetAmount"]),
                    VatRateNetAmountHuf = Convert.ToDecimal(sor["VatRateNetAmount"]) * arfolyam
                }
            };
            line.VatRateGrossData = new VatRateGrossDataType
            {
                VatRateGrossAmount = Convert.ToDecimal(sor["VatRateGrossAmount"]),
                VatRateGrossAmountHuf = Convert.ToDecimal(sor["VatRateGrossAmount"]) * arfolyam
            };
            // These two assignments write into the existing VatRateVatData instance, just as the
            // initializer above writes into VatRateNetData.
            line.VatRateVatData.VatRateVatAmount = Convert.ToDecimal(sor["VatRateVatAmount"]);
            line.VatRateVatData.VatRateVatAmountHuf = Convert.ToDecimal(sor["VatRateVatAmount"]) * arfolyam;

            Logger.Trace(
                "[{0}][X] GetSummaryByVatRateLine(szamla = \"{1}\", sor = \"{2}\")",
                Settings.Nev);

            return line;
        }

        /// <summary>
        /// Builds one product fee summary per row of the ProductFeeSummaryQuery, then adds that
        /// summary's fee details from the ProductFeeDataQuery. The details are filtered by invoice
        /// number and by the summary row's ProductFeeOperationType value. It returns null, not an
        /// empty list, when the invoice has no summary rows.
        /// </summary>
        private List<ProductFeeSummaryType> GetProductFeeSummary(DataRow row)
        {
            string query = $"select * from ({_productFeeSummaryQuery}) where invoicenumber = ?";
            var dt = GetTable(query, row["invoicenumber"]);
            var retVal = new List<ProductFeeSummaryType>();
            foreach (DataRow line in dt.Rows)
            {
                var summary = new ProductFeeSummaryType
                {
                    ProductFeeOperation =
                        String.Equals(Convert.ToString(line["ProductFeeOperationType"]),
                            "REFUND",
                            StringComparison.CurrentCultureIgnoreCase)
                            ? ProductFeeOperationType.REFUND
                            : ProductFeeOperationType.PAY,
                    ProductChargeSum = Convert.ToDecimal(line["ProductChargeSum"])
                };
                query =
                    $"select * from ({_productFeeDataQuery})  where invoicenumber = ? and '' & navvisszaigenylesraktar = ?";
                var listData = GetTable(query, row["invoicenumber"], line["ProductFeeOperationType"]);
                foreach (DataRow listLine in listData.Rows)
                {
                    var data = GetProductFeeData(listLine);
                    summary.ProductFeeData.Add(data);
                }

                retVal.Add(summary);
            }

            if (!retVal.Any())
                return null;
            return retVal;
        }

        /// <summary>
        /// Builds the invoice lines and the line number each one references. A CREATE invoice
        /// numbers its references from 1. A STORNO invoice starts after the original invoice's line
        /// count, so its lines are referenced as new lines after the original ones. For example, an
        /// original with 3 lines gives references 4, 5 and 6 for three storno lines.
        /// </summary>
        private IEnumerable<LineType> GetInvoiceLines(DataRow rowSzamla, ManageInvoiceOperationType operation)
        {
            Logger.Trace(
                "[{0}][E] GetInvoiceLines(szamla = \"{1}\")", Settings.Nev, rowSzamla["OriginalInvoiceNumber"]);
            int korabbiak = 1;
            var lines = new List<LineType>();
            Connect(_driver, _db, db =>
                {
                    if (operation == ManageInvoiceOperationType.STORNO)
                    {
                        int elozmenyTetelek = 0;
                        string query = $"select count(*) as sorokSzama from ({_lineQuery}) where invoicenumber = ?";
                        // ExecuteScalar reads the single count value inside the callback, before
                        // Execute disposes the command.
                        Execute(db, query, new object[] {rowSzamla["OriginalInvoiceNumber"]},
                            cmd => elozmenyTetelek = Convert.ToInt32(cmd.ExecuteScalar()));
                        korabbiak = elozmenyTetelek + 1;
                    }
                    string linesQuery = $"select * from ({_lineQuery}) where invoicenumber = ?";

                    // korabbiak++ hands the current number to the line and then increments it, so
                    // lines get consecutive references in query row order.
                    ForData(db, linesQuery, new object[] {rowSzamla["InvoiceNumber"]},
                    row => { lines.Add(GetInvoiceLine(rowSzamla, row, korabbiak++)); });
                });
            
            Logger.Trace(
                "[{0}][X] GetInvoiceLines(szamla = \"{1}\")", Settings.Nev, rowSzamla["OriginalInvoiceNumber"]);

            return lines;
        }

        /// <summary>
        /// This builder and the five like it below return null, which leaves the matching line
        /// property unset on every line.
        /// </summary>
        private AdvanceDataType GetAdvanceData(DataRow tetel)
        {
            return null;
        }

        private AggregateInvoiceLineDataType GetAggregateInvoiceLineData(DataRow tetel)
        {
            return null;
        }

        private ConventionalInvoiceInfoType GetConventionalLineInfo(DataRow tetel)
        {
            return null;
        }

        private DieselOilPurchaseType GetDieselOilPurchase(DataRow tetel)
        {
            return null;
        }

        private List<string> GetReferencesToOtherLines(DataRow tetel)
        {
            return null;
        }

        private NewTransportMeanType GetNewTransportMean(DataRow tetel)
        {
            return null;
        }
        
        /// <summary>
        /// Maps one line row to a LineType. Booleans, quantity and price are converted directly
        /// from the row, so those columns must be non-NULL. UnitPriceHuf uses the invoice exchange
        /// rate, with 0 treated as 1. Several nested builders run their own queries per line:
        /// product codes, product fee content and product fee clause.
        /// </summary>
        private LineType GetInvoiceLine(DataRow szamla, DataRow tetel, int lineNumberReference)
        {
            Logger.Trace("[{0}][E] GetInvoiceLine()", Settings.Nev);
            decimal arfolyam = Convert.ToDecimal(szamla["ExchangeRate"]);
            if (arfolyam == decimal.Zero)
                arfolyam = decimal.One;
            LineType line = new LineType
            {
                Amounts = GetLineAmountsNormal(szamla, tetel),
                AdditionalLineData = GetAdditionalLineData(tetel),
                AdvanceData = GetAdvanceData(tetel),
                AggregateInvoiceLineData = GetAggregateInvoiceLineData(tetel),
                ConventionalLineInfo = GetConventionalLineInfo(tetel),
                DepositIndicator = Convert.ToBoolean(tetel["DepositIndicator"]),
                DieselOilPurchase = GetDieselOilPurchase(tetel),
                GpcExcise = decimal.Zero,
                IntermediatedService = Convert.ToBoolean(tetel["IntermediatedService"]),
                LineDescription = Convert.ToString(tetel["LineDescription"]),
                LineDiscountData = GetDiscountData(tetel),
                LineModificationReference = GetLineModificationReference(szamla, lineNumberReference),
                LineNatureIndicator = GetLineNature(tetel),
                LineNumber = Convert.ToString(tetel["LineNumber"]),
                LineProductFeeContent = GetLineProductFeeContent(szamla, tetel),
                NetaDeclaration = false,
                NewTransportMean = GetNewTransportMean(tetel),
                ObligatedForProductFee = Convert.ToBoolean(tetel["ObligatedForProductFee"]),
                ProductCodes = GetProductCodes(szamla, tetel),
                ProductFeeClause = GetLineProductFeeClause(szamla, tetel),
                Quantity = Convert.ToDecimal(tetel["Quantity"]),
                ReferencesToOtherLines = GetReferencesToOtherLines(tetel),
                UnitOfMeasureOwn = Convert.ToString(tetel["UnitOfMeasure"]),
                UnitOfMeasure = GetUnitOfMeasure(tetel),
                UnitPrice = Convert.ToDecimal(tetel["UnitPrice"]),
                UnitPriceHuf = Convert.ToDecimal(tetel["UnitPrice"]) * arfolyam
            };
            // The indicator is true only when the unit text mapped to a standard unit; text that
            // falls back to OWN gives false.
            line.LineExpressionIndicator = (line.UnitOfMeasure != UnitOfMeasureType.OWN);
            
            Logger.Trace("[{0}][X] GetInvoiceLine()", Settings.Nev);
            return line;
        }

        /// <summary>
        /// The match is case-insensitive. NULL converts to "" and, like any unrecognised text,
        /// gives OTHER.
        /// </summary>
        private LineNatureIndicatorType GetLineNature(DataRow tetel)
        {
            switch (Convert.ToString(tetel["LineNature"])?.ToUpper())
            {
                case "SERVICE":
                    return LineNatureIndicatorType.SERVICE;
                case "PRODUCT":
                    return LineNatureIndicatorType.PRODUCT;
                default:
                    return LineNatureIndicatorType.OTHER;
            }
        }

        /// <summary>
        /// The text is lowercased and each "/" becomes a space before an exact match against the
        /// lists, so "kW/h" becomes "kw h" and maps to KWH. No trimming is done, so surrounding
        /// spaces lead to OWN, and so does any text not listed.
        /// </summary>
        private UnitOfMeasureType GetUnitOfMeasure(DataRow tetel)
        {
            var value = Convert.ToString(tetel["UnitOfMeasure"])?.ToLower().Replace("/", " ");
            if (new[] {"db", "darab", "piece"}.Contains(value))
                return UnitOfMeasureType.PIECE;
            if (new[] {"kg", "kilo", "kiló",  "kgm", "kilogram", "kilogramm", "kilógram", "kilógramm"}.Contains(value))
                return UnitOfMeasureType.KILOGRAM;
            if (new[] {"ton", "t", "tonna"}.Contains(value))
                return UnitOfMeasureType.TON;
            if (new[] {"kwh", "kw h", "kilowatt", "kilówatt", "kilowatt ora", "kilowatt óra", "kilówatt ora", "kilówatt óra"}.Contains(value))
                return UnitOfMeasureType.KWH;
            if (new[] {"nap", "day", "n"}.Contains(value))
                return UnitOfMeasureType.DAY;
            if (new[] {"ora", "óra", "h", "hour", "hours"}.Contains(value))
                return UnitOfMeasureType.HOUR;
            if (new[] {"min", "minute", "p", "perc"}.Contains(value))
                return UnitOfMeasureType.MINUTE;
            if (new[] {"month", "hó", "hónap"}.Contains(value))
                return UnitOfMeasureType.MONTH;
            if (new[] {"l", "liter"}.Contains(value))
                return UnitOfMeasureType.LITER;
            if (new[] {"km", "kilometer"}.Contains(value))
                return UnitOfMeasureType.KILOMETER;
            if (new[] {"m3", "köbméter", "m³"}.Contains(value))
                return UnitOfMeasureType.CUBIC_METER;
            if (new[] {"m", "meter", "méter"}.Contains(value))
                return UnitOfMeasureType.METER;
            if (new[] {"folyóméter"}.Contains(value))
                return UnitOfMeasureType.LINEAR_METER;
            if (new[] {"karton"}.Contains(value))
                return UnitOfMeasureType.CARTON;
            if (new[] {"doboz"}.Contains(value))
                return UnitOfMeasureType.PACK;
            return UnitOfMeasureType.OWN;
        }

        /// <summary>
        /// A line gets a modification reference only when OriginalInvoiceNumber is non-empty and
        /// differs from InvoiceNumber. Equals compares the boxed column values, so the two must
        /// also have the same type to count as equal. The reference always uses LineOperation
        /// CREATE with the given index as text.
        /// </summary>
        private LineModificationReferenceType GetLineModificationReference(DataRow szamla, int index)
        {
            Logger.Trace("[{0}][E] GetLineModificationReference()", Settings.Nev);
            if (string.IsNullOrEmpty(szamla["OriginalInvoiceNumber"].ToString()) ||
                Equals(szamla["InvoiceNumber"], szamla["OriginalInvoiceNumber"]))
                return null;
                
            var lineModificationReference =
                new LineModificationReferenceType
                {
                    LineOperation = LineOperationType.CREATE
                };

            lineModificationReference.LineNumberReference = index.ToString();

            Logger.Trace("[{0}][X] GetLineModificationReference()", Settings.Nev);
            return lineModificationReference;
        }

        /// <summary>
        /// Reads the net, gross and VAT amounts of a line and converts each to HUF with the invoice
        /// exchange rate, where 0 is treated as 1. The line VAT rate comes from the same columns
        /// GetVatRate uses for the summary.
        /// </summary>
        private LineAmountsNormalType GetLineAmountsNormal(DataRow szamla, DataRow tetel)
        {
            Logger.Trace("[{0}][E] GetLineAmountsNormal()", Settings.Nev);
            decimal arfolyam = Convert.ToDecimal(szamla["ExchangeRate"]);
            if (arfolyam == decimal.Zero)
                arfolyam = decimal.One;
            var line = new LineAmountsNormalType
            {
                LineNetAmountData =
                {
                    LineNetAmount = Convert.ToDecimal(tetel["LineNetAmount"]),
                    LineNetAmountHuf = Convert.ToDecimal(tetel["LineNetAmount"]) * arfolyam
                }
            };

            line.LineGrossAmountData = new LineGrossAmountDataType
            {
                LineGrossAmountNormal = Convert.ToDecimal(tetel["LineGrossAmountNormal"]),
                LineGrossAmountNormalHuf = Convert.ToDecimal(tetel["LineGrossAmountNormal"]) * arfolyam
            };

            line.LineVatData = new LineVatDataType
            {
                LineVatAmount = Convert.ToDecimal(tetel["LineVatAmount"]),
                LineVatAmountHuf = Convert.ToDecimal(tetel["LineVatAmount"]) * arfolyam
            };

            line.LineVatRate = GetVatRate(tetel);
            Logger.Trace("[{0}][X] GetLineAmountsNormal()", Settings.Nev);
            return line;
        }

        /// <summary>
        /// Classifies the upper-cased VatCode in a fixed order: out-of-scope codes first, then
        /// exemption codes, then "FA" as domestic reverse charge, and otherwise a percentage. The
        /// reason text comes from VatReferences when the code is listed there and is "" when it is
        /// not.
        /// </summary>
        private VatRateType GetVatRate(DataRow tetel)
        {
            Logger.Trace("[{0}][E] GetVatRate()", Settings.Nev);
            string code = Convert.ToString(tetel["VatCode"])?.ToUpper();
            string reason = "";
            if (!String.IsNullOrEmpty(code) && VatRateType.VatReferences.ContainsKey(code))
                reason = VatRateType.VatReferences[code];
            
            var retVal = new VatRateType();
            if (VatRateType.OutOfScopeCodes.Contains(code))
            {
                retVal.ItemElementName = VatRateTypeItemChoices.outOfScope;
                retVal.Item = new DetailedReasonType
                {
                    Case = code,
                    Reason = reason
                };
            }
            else if (VatRateType.ExemptionCodes.Contains(code))
            {
                retVal.ItemElementName = VatRateTypeItemChoices.vatExemption;
                retVal.Item = new DetailedReasonType
                {
                    Case = code,
                    Reason = reason
                };
            }
            else if (code == "FA")
            {
                retVal.ItemElementName = VatRateTypeItemChoices.vatDomesticReverseCharge;
                retVal.Item = true;
            }
            else
            {
                retVal.ItemElementName = VatRateTypeItemChoices.percentageValue;
                // The column holds a whole percentage, stored here as a fraction. For example, 27
                // becomes 0.27 and 5 becomes 0.05.
                retVal.Item= Convert.ToDecimal(tetel["VatPercentage"]) * 0.01m;
            }
            Logger.Trace("[{0}][X] GetVatRate()", Settings.Nev);
            return retVal;
        }

        /// <summary>
        /// A zero rate returns null, so the line carries no discount element. A NULL DiscountRate
        /// throws in Convert.ToDecimal.
        /// </summary>
        private DiscountDataType GetDiscountData(DataRow tetel)
        {
            if (Convert.ToDecimal(tetel["DiscountRate"]) == decimal.Zero)
                return null;
            return new DiscountDataType
            {
                DiscountRate = Convert.ToDecimal(tetel["DiscountRate"])
            };
        }

        private List<AdditionalDataType> GetAdditionalLineData(DataRow tetel)
        {
            return null;
        }

        /// <summary>
        /// Collects the product codes for one line. The line number is formatted into the SQL text,
        /// while the invoice number is bound as a parameter. It returns null when no code rows
        /// exist.
        /// </summary>
        private List<ProductCodeType> GetProductCodes(DataRow szamla, DataRow tetel)
        {
            Logger.Trace("[{0}][E] GetProductCodes()", Settings.Nev);

            var retVal = new List<ProductCodeType>();

            string query =
                $"select * from ({_productCodeQuery}) where invoicenumber = ? and NavTetelSorszam = {tetel["LineNumber"]} ";

            var data = GetTable(query, szamla["InvoiceNumber"]);
            foreach (DataRow row in data.Rows)
            {
                var line = new ProductCodeType();

                string kod = Convert.ToString(row["ProductCodeCategory"])?.ToUpper();
                // KT is tested on its own, and the chain below cannot match it again, so a KT row
                // keeps these values. A category outside KT, CSK, SZJ and OWN leaves the category
                // and choice at their defaults and still gets the value.
                if (kod == "KT")
                {
                    line.ProductCodeCategory = ProductCodeCategoryType.KT;
                    line.ItemElementName = ProductCodeTypeItemChoices.productCodeValue;
                }

                if (kod == "CSK")
                {
                    line.ProductCodeCategory = ProductCodeCategoryType.CSK;
                    line.ItemElementName = ProductCodeTypeItemChoices.productCodeValue;
                }
                else if (kod == "SZJ")
                {
                    line.ProductCodeCategory = ProductCodeCategoryType.SZJ;
                    line.ItemElementName = ProductCodeTypeItemChoices.productCodeValue;
                }
                else if (kod == "OWN")
                {
                    line.ProductCodeCategory = ProductCodeCategoryType.OWN;
                    line.ItemElementName = ProductCodeTypeItemChoices.productCodeOwnValue;
                }

                line.Item = Convert.ToString(row["ProductCodeValue"]);
                retVal.Add(line);
            }

            Logger.Trace("[{0}][X] GetProductCodes()", Settings.Nev);
            if (retVal.Any())
                return retVal;
            return null;
        }

        /// <summary>
        /// Turns every row of the LineProductFeeContentQuery for this invoice and line number into
        /// fee data. It returns null when there are none.
        /// </summary>
        private List<ProductFeeDataType> GetLineProductFeeContent(DataRow szamla, DataRow tetel)
        {
            var retVal = new List<ProductFeeDataType>();

            string query =
                $"select * from ({_lineProductFeeContentQuery})  where invoicenumber = ? and navtetelsorszam = {tetel["LineNumber"]}";
            var data = GetTable(query, szamla["InvoiceNumber"]);
            foreach (DataRow row in data.Rows)
            {
                var line = GetProductFeeData(row);
                retVal.Add(line);
            }
            
            if (retVal.Any())
                return retVal;
            return null;
        }

        /// <summary>
        /// Shared by the per-line fee content and the invoice-level product fee summary, so both
        /// row sources must provide the same column names.
        /// </summary>
        private ProductFeeDataType GetProductFeeData(DataRow row)
        {
            return new ProductFeeDataType
            {
                ProductFeeAmount = Convert.ToDecimal(row["ProductFeeAmount"]),
                ProductFeeCode = GetProductFeeDataProductCode(row),
                ProductFeeMeasuringUnit = GetProductFeeMeasuringUnit(Convert.ToString(row["ProductFeeMeasuringUnit"])),
                ProductFeeQuantity = Convert.ToDecimal(row["ProductFeeQuantity"]),
                ProductFeeRate = Convert.ToDecimal(row["ProductFeeRate"])
            };
        }

        /// <summary>
        /// Only "darab" or "db", in any case, gives PIECE; every other value, including "" from a
        /// NULL column, gives WEIGHT.
        /// </summary>
        private ProductFeeMeasuringUnitType GetProductFeeMeasuringUnit(string dbValue)
        {
            dbValue = dbValue.ToLower();
            if (dbValue == "darab" || dbValue == "db")
                return ProductFeeMeasuringUnitType.PIECE;
            return ProductFeeMeasuringUnitType.WEIGHT;
        }
        /// <summary>
        /// The category is set only for an exact, case-sensitive "KT" or "CSK"; any other value
        /// leaves the default.
        /// </summary>
        private ProductCodeType GetProductFeeDataProductCode(DataRow row)
        {
            var retVal = new ProductCodeType
            {
                ItemElementName = ProductCodeTypeItemChoices.productCodeValue,
                Item = Convert.ToString(row["productCodeValue"])
            };
            if (Convert.ToString(row["ProductCodeCategory"]) == "KT")
                retVal.ProductCodeCategory = ProductCodeCategoryType.KT;
            else if (Convert.ToString(row["ProductCodeCategory"]) == "CSK")
                retVal.ProductCodeCategory = ProductCodeCategoryType.CSK;
            return retVal;
        }

        /// <summary>
        /// Runs the same fee content query as GetLineProductFeeContent and returns null when the
        /// line has no fee rows. Otherwise the first row's NavVisszaigenylesRaktar decides the
        /// content: exact "REFUND" gives takeover data, and anything else gives a customer
        /// declaration.
        /// </summary>
        private ProductFeeClauseType GetLineProductFeeClause(DataRow szamla, DataRow tetel)
        {
            ProductFeeClauseType retVal = new ProductFeeClauseType();
            string query =
                $"select * from({_lineProductFeeContentQuery}) where invoicenumber = ? and navtetelsorszam = {tetel["LineNumber"]}";
            var data = GetTable(query, szamla["InvoiceNumber"]);
            if (data.Rows.Count <= 0)
                return null;
            
            if (Convert.ToString(data.Rows[0]["NavVisszaigenylesRaktar"]) == "REFUND")
            {
                retVal.Item = GetLineProductFeeAssumptionData(tetel);
            }
            else
            {
                retVal.Item = GetLineProductFeeCustomerDeclaration(tetel);
            }

            return retVal;
        }

        private ProductFeeTakeoverDataType GetLineProductFeeAssumptionData(DataRow tetel)
        {
            return new ProductFeeTakeoverDataType
            {
                TakeoverAmount = Convert.ToDecimal(tetel["TakeoverAmount"]),
                TakeoverReason = GetAssumptionReason(Convert.ToString(tetel["TakeoverReason"]))
            };
        }

        /// <summary>
        /// Exact, case-sensitive mapping from stored codes to TakeoverType members; any unlisted
        /// value, including "", gives _01.
        /// </summary>
        private TakeoverType GetAssumptionReason(string dbValue)
        {
            if (dbValue == "01")
                return TakeoverType._01;
            if (dbValue == "02_aa")
                return TakeoverType._02aa;
            if (dbValue == "02_ab")
                return TakeoverType._02ab;
            if (dbValue == "02_b")
                return TakeoverType._02b;
            if (dbValue == "02_c")
                return TakeoverType._02c;
            if (dbValue == "02_d")
                return TakeoverType._02d;
            if (dbValue == "02_ea")
                return TakeoverType._02ea;
            if (dbValue == "02_eb")
                return TakeoverType._02eb;
            if (dbValue == "02_fa")
                return TakeoverType._02fa;
            if (dbValue == "02_fb")
                return TakeoverType._02fb;
            if (dbValue == "02_ga")
                return TakeoverType._02ga;
            if (dbValue == "02_gb")
                return TakeoverType._02gb;
            return TakeoverType._01;
        }

        private CustomerDeclarationType GetLineProductFeeCustomerDeclaration(DataRow tetel)
        {
            return new CustomerDeclarationType
            {
                ProductFeeWeight = Convert.ToDecimal(tetel["ProductFeeWeight"]),
                ProductStream = GetProductStream(Convert.ToString(tetel["ProductStream"]))
            };
        }

        /// <summary>
        /// Exact, case-sensitive mapping; any unlisted value, including "" from NULL, gives PAPER.
        /// </summary>
        private ProductStreamType GetProductStream(string dbValue)
        {
            if (dbValue == "BATTERY")
                return ProductStreamType.BATTERY;
            if (dbValue == "COMMERCIAL")
                return ProductStreamType.COMMERCIAL;
            if (dbValue == "ELECTRONIC")
                return ProductStreamType.ELECTRONIC;
            if (dbValue == "CHEMICAL")
                return ProductStreamType.CHEMICAL;
            if (dbValue == "PETROL")
                return ProductStreamType.PETROL;
            if (dbValue == "PACKAGING")
                return ProductStreamType.PACKAGING;
            if (dbValue == "PAPER")
                return ProductStreamType.PAPER;
            if (dbValue == "PLASTIC")
                return ProductStreamType.PLASTIC;
            if (dbValue == "TIRE")
                return ProductStreamType.TIRE;
            return ProductStreamType.PAPER;
        }

        /// <summary>
        /// An invoice without an original number, or one whose original is itself, has no
        /// reference. Otherwise the original's data row is looked up; '' &amp; in the query is part
        /// of the SQL text. ModificationIndex is always 1. ModifyWithoutMaster is true when the
        /// original has no LastTransactionId, for example when it never received a transaction id.
        /// </summary>
        private InvoiceReferenceType GetInvoiceReference(DataRow row)
        {
            if (String.IsNullOrEmpty(row["OriginalInvoiceNumber"]?.ToString()) ||
                Equals(row["invoicenumber"], row["OriginalInvoiceNumber"]))
                return null;
            Logger.Trace("[{0}][E] GetInvoiceReference(szamla = \"{1}\")", Settings.Nev, Convert.ToString(row["invoicenumber"]));
            DataRow eloszamla = GetRow($"select * from ({_invoiceDataQuery}) where '' & invoicenumber = ?", row["OriginalInvoiceNumber"]);
            var reference = new InvoiceReferenceType
            {
                ModificationIndex = 1,
                ModifyWithoutMaster =
                    String.IsNullOrEmpty(eloszamla["LastTransactionId"].ToString()),
                OriginalInvoiceNumber = eloszamla["InvoiceNumber"].ToString() ?? ""
            };

            Logger.Trace("[{0}][X] GetInvoiceReference(szamla = \"{1}\")", Settings.Nev, Convert.ToString(row["invoicenumber"]));
            return reference;
        }

        /// <summary>
        /// Assembles the head from the supplier, customer and detail builders; the fiscal
        /// representative builder returns null.
        /// </summary>
        private InvoiceHeadType GetInvoiceHead(DataRow row)
        {
            Logger.Trace("[{0}][E] GetInvoiceHead(szamla = \"{1}\")", Settings.Nev, Convert.ToString(row["invoicenumber"]));
            var invoiceHead = new InvoiceHeadType
            {
                SupplierInfo = GetSupplierInfo(row),
                CustomerInfo = GetCustomerInfo(row),
                FiscalRepresentativeInfo = GetFiscalRepresentativeInfo(row),
                InvoiceDetail = GetInvoiceDetail(row)
            };
            Logger.Trace("[{0}][X] GetInvoiceHead(szamla = \"{1}\")", Settings.Nev, Convert.ToString(row["invoicenumber"]));
            return invoiceHead;
        }

        private InvoiceDetailType GetInvoiceDetail(DataRow row)
        {
            Logger.Trace("[{0}][E] GetInvoiceDetail(szamla = \"{1}\")", Settings.Nev, Convert.ToString(row["invoicenumber"]));
            // A NULL currency column is not a string, so "as string" yields null and the currency
            // defaults to HUF.
            string currencyCode = row["CurrencyCode"] as string ?? "HUF";
            var invoiceDetail = new InvoiceDetailType
            {
                CurrencyCode = currencyCode.ToUpper(),
                ExchangeRate = currencyCode == "HUF" ? decimal.One : Convert.ToDecimal(row["ExchangeRate"]),
                InvoiceAppearance = InvoiceAppearanceType.PAPER,
                InvoiceCategory = InvoiceCategoryType.NORMAL,
                InvoiceDeliveryDate = row["InvoiceDeliveryDate"] == DBNull.Value
                    ? Convert.ToDateTime(row["InvoiceIssueDate"])
                    : Convert.ToDateTime(row["InvoiceDeliveryDate"]),
                PaymentDate = row["PaymentDate"] == DBNull.Value
                    ? Convert.ToDateTime(row["InvoiceIssueDate"])
                    : Convert.ToDateTime(row["PaymentDate"]),
                PaymentMethod = GetPaymentMethod(Convert.ToString(row["PaymentMethod"]))
            };

            Logger.Trace("[{0}][X] GetInvoiceDetail(szamla = \"{1}\")", Settings.Nev, Convert.ToString(row["invoicenumber"]));
            return invoiceDetail;
        }

        private SupplierInfoType GetSupplierInfo(DataRow row)
        {
            Logger.Trace("[{0}][E] GetSupplierInfo(szamla = \"{1}\")", Settings.Nev, Convert.ToString(row["invoicenumber"]));
            // The supplier query has no invoice filter, so the first row it returns is used for
            // every invoice.
            DataRow supplierRow = GetRow($"select * from ({_supplierInfoQuery})");
            TaxNumberType tax = GetTaxNumber(supplierRow["SupplierTaxNumber"]?.ToString() ?? "");
            TaxNumberType groupTax = GetTaxNumber(supplierRow["SupplierGroupMemberVatNumber"]?.ToString() ?? "");
            // When no main tax number is present but a group member number is, the group number is
            // moved into the main slot and the group slot is cleared.
            if (String.IsNullOrEmpty(tax) && !String.IsNullOrEmpty(groupTax))
            {
                tax = groupTax;
                groupTax = null;
            }

            var supplierInfo = new SupplierInfoType
            {
                CommunityVatNumber = supplierRow["SupplierCommunityVatNumber"]?.ToString() ?? "",
                SupplierAddress = GetSupplierAddress(supplierRow),
                SupplierBankAccountNumber = supplierRow["SupplierBankAccountNumber"]?.ToString() ?? "",
                SupplierName = supplierRow["SupplierName"]?.ToString() ?? "",
                SupplierTaxNumber = tax,
                GroupMemberTaxNumber = groupTax
            };
            Logger.Trace("[{0}][X] GetSupplierInfo(szamla = \"{1}\")", Settings.Nev, Convert.ToString(row["invoicenumber"]));
            return supplierInfo;
        }

        private FiscalRepresentativeType GetFiscalRepresentativeInfo(DataRow row)
        {
            return null;
        }

        /// <summary>
        /// Picks one customer identifier. A parsed tax number (or, lacking that, the group member
        /// number) gives a customerTaxNumber choice. A community VAT number that does not start
        /// with "hu" (any case) then replaces it. For example, a row with both a tax number and a
        /// community VAT number starting "DE" returns the community VAT number. It returns null
        /// when neither applies.
        /// </summary>
        private CustomerVatDataType GetCustomerVatData(DataRow row)
        {
            Logger.Trace("[{0}][E] GetCustomerVatData(szamla = \"{1}\")", Settings.Nev, row["invoicenumber"]);
            TaxNumberType tax = GetTaxNumber(row["CustomerTaxNumber"]?.ToString() ?? "");
            TaxNumberType groupTax = GetTaxNumber(row["CustomerGroupMemberTaxNumber"]?.ToString() ?? "");
            var communityVatNumber = row["CustomerCommunityVatNumber"]?.ToString() ?? "";
            if (String.IsNullOrEmpty(tax) && !String.IsNullOrEmpty(groupTax))
            {
                tax = groupTax;
                groupTax = null;
            }

            CustomerVatDataType retVal = null;
            if (!String.IsNullOrEmpty(tax))
            {
                retVal = new CustomerVatDataType
                {
                    ItemElementName = CustomerVatDataTypeItemChoices.customerTaxNumber,
                    Item = new CustomerTaxNumberType
                    {
                        TaxNumber = tax,
                        GroupMemberTaxNumber = groupTax
                    }
                };
            }

            if (!String.IsNullOrEmpty(communityVatNumber) && !communityVatNumber.StartsWith("hu", StringComparison.InvariantCultureIgnoreCase))
            {
                retVal = new CustomerVatDataType
                {
                    ItemElementName = CustomerVatDataTypeItemChoices.communityVatNumber,
                    Item = communityVatNumber
                };
            }

            Logger.Trace("[{0}][X] GetCustomerVatData(szamla = \"{1}\")", Settings.Nev, row["invoicenumber"]);
            return retVal;
        }

        /// <summary>
        /// The customer row must exist, because GetCustomerVatData indexes it directly.
        /// </summary>
        private CustomerInfoType GetCustomerInfo(DataRow row)
        {
            Logger.Trace("[{0}][E] GetCustomerInfo(szamla = \"{1}\")", Settings.Nev, Convert.ToString(row["invoicenumber"]));
            DataRow customerRow = GetRow($"select * from ({_customerInfoQuery}) where invoicenumber = ?", row["invoicenumber"]);
            var customerInfo = new CustomerInfoType
            {
                CustomerVatData = GetCustomerVatData(customerRow)
            };
            // Without usable VAT data, only the PRIVATE_PERSON status is set, and name, address
            // and bank account stay unset. A community VAT number, or a third-state tax id, gives
            // OTHER; a domestic tax number gives DOMESTIC.
            if (customerInfo.CustomerVatData?.Item == null)
            {
                customerInfo.CustomerVatStatus = CustomerVatStatusType.PRIVATE_PERSON;
            }
            else
            {
                customerInfo.CustomerAddress = GetCustomerAddress(customerRow);
                customerInfo.CustomerBankAccountNumber = customerRow["CustomerBankAccountNumber"]?.ToString() ?? "";
                customerInfo.CustomerName = customerRow["CustomerName"]?.ToString() ?? "";
                if (customerInfo.CustomerVatData.ItemElementName == CustomerVatDataTypeItemChoices.communityVatNumber ||
                    customerInfo.CustomerVatData.ItemElementName == CustomerVatDataTypeItemChoices.thirdStateTaxId)
                {
                    customerInfo.CustomerVatStatus = CustomerVatStatusType.OTHER;
                }
                else
                {
                    customerInfo.CustomerVatStatus = CustomerVatStatusType.DOMESTIC;
                }
            }
            Logger.Trace("[{0}][X] GetCustomerInfo(szamla = \"{1}\")", Settings.Nev, Convert.ToString(row["invoicenumber"]));
            return customerInfo;
        }

        /// <summary>
        /// Convert.ToString turns NULL columns into "", and an empty postal code is replaced by
        /// "0000".
        /// </summary>
        private AddressType GetCustomerAddress(DataRow row)
        {
            Logger.Trace("[{0}][E] GetCustomerAddress()", Settings.Nev);
            var simpleCustomerAddress = new SimpleAddressType
            {
                AdditionalAddressDetail = Convert.ToString(row["CustomerAdditionalAddressDetail"]),
                City = Convert.ToString(row["CustomerCity"]),
                CountryCode = Convert.ToString(row["CustomerCountryCode"]),
                PostalCode = String.IsNullOrEmpty(Convert.ToString(row["CustomerPostalCode"]))
                    ? "0000"
                    : Convert.ToString(row["CustomerPostalCode"])
            };
            var customerAddress = new AddressType {Item = simpleCustomerAddress};
            Logger.Trace("[{0}][X] GetCustomerAddress()", Settings.Nev);
            return customerAddress;
        }

        /// <summary>
        /// A dash-separated number with three non-empty parts is split into taxpayer id, VAT code
        /// and county code, for example "12345678-1-42". Any other non-empty input keeps its first
        /// eight characters, padded with spaces and then trimmed, so "1234567890" gives "12345678"
        /// and "123" gives "123". Empty input returns null.
        /// </summary>
        private TaxNumberType GetTaxNumber(string adoszam)
        {
            Logger.Trace("[{0}][E] GetTaxNumber(adoszam = \"{1}\")", Settings.Nev, adoszam);
            if (string.IsNullOrEmpty(adoszam))
            {
                Logger.Trace("[{0}][X] GetTaxNumber(adoszam = \"{1}\")", Settings.Nev, adoszam);
                return null;
            }
                
            var tax = new TaxNumberType();
            string[] parts = adoszam.Split(new[] {'-'}, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 3)
            {
                tax.TaxpayerId = parts[0];
                tax.VatCode = parts[1];
                tax.CountyCode = parts[2];
            }
            else
            {
                tax.TaxpayerId = (adoszam + "        ").Substring(0, 8).Trim();
            }
            Logger.Trace("[{0}][X] GetTaxNumber(adoszam = \"{1}\")", Settings.Nev, adoszam);
            return tax;
        }

        /// <summary>
        /// Unlike the customer address, these fields are unboxed with (string), so a NULL supplier
        /// address column throws an InvalidCastException; only an empty postal code becomes "0000".
        /// </summary>
        private AddressType GetSupplierAddress(DataRow row)
        {
            Logger.Trace("[{0}][E] GetSupplierAddress()", Settings.Nev);
            var simpleSupplierAddress = new SimpleAddressType
            {
                AdditionalAddressDetail = (string) row["SupplierAdditionalAddressDetail"],
                City = (string) row["SupplierCity"],
                CountryCode = (string) row["SupplierCountryCode"],
                PostalCode = String.IsNullOrEmpty((string) row["SupplierPostalCode"])
                    ? "0000"
                    : (string) row["SupplierPostalCode"]
            };

            var supplierAddress = new AddressType {Item = simpleSupplierAddress};
            Logger.Trace("[{0}][X] GetSupplierAddress()", Settings.Nev);
            return supplierAddress;
        }

        /// <summary>
        /// Exact, case-sensitive match on the stored method name; null and any other text give
        /// OTHER.
        /// </summary>
        private PaymentMethodType GetPaymentMethod(string fizetesiMod)
        {
            var paymentMethod = PaymentMethodType.OTHER;
            fizetesiMod = fizetesiMod ?? "";
            if (fizetesiMod == "CASH")
                paymentMethod = PaymentMethodType.CASH;
            else if (fizetesiMod == "TRANSFER")
                paymentMethod = PaymentMethodType.TRANSFER;
            else if (fizetesiMod == "CARD")
                paymentMethod = PaymentMethodType.CARD;
            else if (fizetesiMod == "VOUCHER")
                paymentMethod = PaymentMethodType.VOUCHER;

            return paymentMethod;
        }
        #endregion

        #region Annulment

        /// <summary>
        /// Builds an ANNUL operation for the row's invoice number and stores the serialized
        /// annulment XML as UTF-8 bytes. invoicenumber is unboxed with (string), so it must be a
        /// non-NULL text column.
        /// </summary>
        private AnnulmentOperationType GetAnnulmentOperation(DataRow row)
        {
            Logger.Trace("[{0}][E] GetAnnulmentOperation(szamla = \"{1}\")", Settings.Nev, row["invoicenumber"]);
            var op = new AnnulmentOperationType
            {
                AnnulmentOperation = ManageAnnulmentOperationType.ANNUL,
                InvoiceNumber = (string) row["invoicenumber"]
            };
            Logger.Trace("[{0}]Operation = \"{1}\")", Settings.Nev, Enum.GetName(typeof(ManageAnnulmentOperationType), op.AnnulmentOperation));
            string xml = GetInvoiceAnnulmentXml(row);
            op.InvoiceAnnulment = System.Text.Encoding.UTF8.GetBytes(xml);
            Logger.Trace("[{0}][X] GetAnnulmentOperation(szamla = \"{1}\")", Settings.Nev, row["invoicenumber"]);
            return op;
        }

        private string GetInvoiceAnnulmentXml(DataRow row)
        {
            Logger.Trace("[{0}][E] GetInvoiceAnnulmentXml(szamla = \"{1}\")", Settings.Nev, row["invoicenumber"]);
            string xml = GetInvoiceAnnulment(row).Serialize();
            Logger.Trace("[{0}][X] GetInvoiceAnnulmentXml(szamla = \"{1}\")", Settings.Nev, row["invoicenumber"]);

            return xml;
        }

        /// <summary>
        /// The annulment refers to the row's own invoice number and is stamped with the current UTC
        /// time. Enum.Parse is case-sensitive by default and throws for an empty or unknown kod, so
        /// the kod column must hold an exact AnnulmentCodeType member name.
        /// </summary>
        private InvoiceAnnulment GetInvoiceAnnulment(DataRow row)
        {
            Logger.Trace("[{0}][E] GetInvoiceAnnulment(szamla = \"{1}\")", Settings.Nev, row["invoicenumber"]);
            var annulment = new InvoiceAnnulment
            {
                AnnulmentReference = Convert.ToString(row["invoicenumber"]),
                AnnulmentCode = (AnnulmentCodeType) Enum.Parse(typeof(AnnulmentCodeType), row["kod"]?.ToString() ?? ""),
                AnnulmentReason = Convert.ToString(row["ok"]),
                AnnulmentTimestamp = DateTime.UtcNow
            };
            Logger.Trace("[{0}][X] GetInvoiceAnnulment(szamla = \"{1}\")", Settings.Nev, row["invoicenumber"]);
            return annulment;
        }

        #endregion
    }
}
