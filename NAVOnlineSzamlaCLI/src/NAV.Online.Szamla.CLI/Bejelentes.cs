/*
 * Runs one round of data exchange over the NAV Online Számla v3 protocol for outbound invoices and
 * technical annulments, using events that the injected IClient handles to supply the data and to
 * record the outcomes. SendAndReceive subscribes the client's handlers and then works in a fixed
 * order: it builds and sends the invoice batches, builds and sends the annulment batches, and
 * queries the status of pending transactions. The handlers are removed again in a finally block.
 * Items are packed into requests of Settings.SzamlaPerKerelem entries each, numbered from 1 within
 * their request. Each request carries its own decoded exchange token. Status results are matched
 * back to pending invoices by transaction id and index, and the whole pending list is returned to
 * the client in one event.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


using Newtonsoft.Json;
using NLog;

using NAV.Common;
using NAV.Online.Szamla.CLI.Clients;
using NAV.Online.Szamla.CLI.Events;
using NAV.Online.Szamla.Model.v3.API;
using v3 = Nav.Online.Szamla.v3;

#endregion

namespace NAV.Online.Szamla.CLI
{
   
    /// <summary>
    /// Holds no per-run state apart from the client, so the data for each run comes entirely from
    /// the client's event handlers. Each raise is a synchronous call into the client, which fills
    /// in or reads the event args before the raise returns.
    /// </summary>
    public class Bejelentes
    {
        #region Private Fields

        /// <summary>
        /// One named logger shared by all instances; every message is prefixed with Settings.Nev so
        /// that log lines can be told apart by configuration.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetLogger("nav-online");
        /// <summary>
        /// Reads v3.Settings again on every access, so batch size, name and mode always reflect the
        /// current v3 configuration rather than a copy taken at construction.
        /// </summary>
        private static ISettings Settings => v3.Settings;

        /// <summary>
        /// Supplies every event handler wired up in SetEvents; it is required, so a null client
        /// fails at construction rather than during a run.
        /// </summary>
        private readonly IClient _client;

        #endregion

        #region Constructors


        public Bejelentes(IClient client)
        {
            _client = client ?? throw new ArgumentNullException(nameof(client));
        }


        #endregion

        #region Public Events - Delegates
        /// <summary>
        /// Each event below has a private On… raiser that is a no-op without subscribers; the
        /// data-requesting events then leave their args exactly as constructed.
        /// </summary>
        public delegate void GetOutboundAnnulmentsDelegate(OutboundAnnulmentEventArgs e);
        public event GetOutboundAnnulmentsDelegate GetOutboundAnnulments;
        private void OnGetOutboundAnnulments(OutboundAnnulmentEventArgs e)
        {
            GetOutboundAnnulments?.Invoke(e);
        }

        public delegate void GetOutboundInvoicesDelegate(GetOutboundInvoicesEventArgs e);
        public event GetOutboundInvoicesDelegate GetOutboundInvoices;
        private void OnGetOutboundInvoices(GetOutboundInvoicesEventArgs e)
        {
            GetOutboundInvoices?.Invoke(e);
        }
        
        public delegate void InvoiceIndexedDelegate(InvoiceIndexedEventArgs e);
        public event InvoiceIndexedDelegate InvoiceIndexed;
        private void OnInvoiceIndexed(InvoiceIndexedEventArgs e)
        {
            InvoiceIndexed?.Invoke(e);
        }

        public delegate void NavErrorDelegate(NavErrorEventArgs e);
        public event NavErrorDelegate NavError;
        private void OnNavError(NavErrorEventArgs e)
        {
            NavError?.Invoke(e);
        }

        public delegate void NavStatusUpdatedDelegate(NavStatusUpdatedEventArgs e);
        public event NavStatusUpdatedDelegate NavStatusUpdated;
        private void OnNavStatusUpdated(NavStatusUpdatedEventArgs e)
        {
            NavStatusUpdated?.Invoke(e);
        }

        public delegate void GetPendingInvoicesDelegate(PendingInvoicesEventArgs e);
        public event GetPendingInvoicesDelegate GetPendingInvoices;
        private void OnGetPendingInvoices(PendingInvoicesEventArgs e)
        {
            GetPendingInvoices?.Invoke(e);
        }

        public delegate void UpdatePendingInvoicesDelegate(PendingInvoicesEventArgs e);
        public event UpdatePendingInvoicesDelegate UpdatePendingInvoices;
        private void OnUpdatePendingInvoices(PendingInvoicesEventArgs e)
        {
            UpdatePendingInvoices?.Invoke(e);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Subscribes every client handler, including the static v3.ProtocolError event, so
        /// protocol errors raised inside v3 calls during the run reach this client.
        /// </summary>
        private void SetEvents()
        {
            GetOutboundInvoices += _client.GetOutboundInvoices;
            InvoiceIndexed += _client.InvoiceIndexed;
            NavStatusUpdated += _client.NavStatusUpdated;
            NavError += _client.NavError;
            GetPendingInvoices += _client.GetPendingInvoices;
            UpdatePendingInvoices += _client.UpdatePendingInvoices;
            GetOutboundAnnulments += _client.GetOutboundAnnulments;
            v3.ProtocolError += _client.ProtocolError;
        }

        /// <summary>
        /// Mirrors SetEvents one to one. Without it, a second SendAndReceive on the same instance
        /// would subscribe the handlers twice and call each of them twice. The static
        /// v3.ProtocolError event would also keep a reference to the client after the run.
        /// </summary>
        private void UnsetEvents()
        {
            GetOutboundInvoices -= _client.GetOutboundInvoices;
            InvoiceIndexed -= _client.InvoiceIndexed;
            NavStatusUpdated -= _client.NavStatusUpdated;
            NavError -= _client.NavError;
            GetPendingInvoices -= _client.GetPendingInvoices;
            UpdatePendingInvoices -= _client.UpdatePendingInvoices;
            GetOutboundAnnulments -= _client.GetOutboundAnnulments;
            v3.ProtocolError -= _client.ProtocolError;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Adatszolgáltatás:
        /// A kimenő számlák és technikai érvénytelenítések NAV Online Számla 3.0-ás protokollon keresztül történő elküldése és a folyamatban lévő tranzakciók státuszainak lekérdezése
        /// </summary>
        /// <remarks/>
        public void SendAndReceive()
        {
            Logger.Info("NAV online számla adatok küldése/fogadása elindult.");
            Logger.Debug("Várakozás a feladatok befejezésére...");
            // Handlers must be attached before the three steps, because each step starts by asking
            // the client for its input through an event.
            SetEvents();
            try
            {
                // The order matters: the status query runs last, so it can already see the
                // transactions created by the sends just above, provided the client records them
                // as pending in its NavStatusUpdated handler.
                ManageInvoices();
                ManageAnnulment();
                QueryTransactionStatus();
            }
            finally
            {
                // Runs even when a step throws, so the subscriptions never outlive the call.
                UnsetEvents();
            }
            Logger.Info("A feldolgozás befejeződött.");
        }

        /// <summary>
        /// Moves the synchronous SendAndReceive onto a thread-pool thread. Exceptions from it
        /// surface when the returned task is awaited.
        /// </summary>
        public async Task SendAndReceiveAsync()
        {
            Logger.Trace("[E] SendAndReceiveAsync()");
            var t = Task.Run(() => { SendAndReceive(); });
            // This exit trace is written as soon as the work is scheduled, usually before
            // SendAndReceive has finished.
            Logger.Trace("[X] SendAndReceiveAsync()");
            await t;
        }

        #endregion
        #region private functions

        /// <summary>
        /// Asks the client for the invoices still waiting on a status answer, with the list
        /// starting as null. If no handler is attached, as when QueryTransactionStatus is called
        /// outside SendAndReceive, the result is whatever the args hold when constructed.
        /// </summary>
        private IEnumerable<InvoiceInfo> RaiseGetPendingInvoices()
        {
            PendingInvoicesEventArgs e = new PendingInvoicesEventArgs(null);
            OnGetPendingInvoices(e);
            return e.InvoiceInfos;
        }

        /// <summary>
        /// Lets the client fill GetOutboundInvoicesEventArgs.Invoices with the invoice operations
        /// to send; the same pattern is used for annulments below.
        /// </summary>
        private IEnumerable<InvoiceOperationType> RaiseGetOutboundInvoices()
        {
            GetOutboundInvoicesEventArgs arg = new GetOutboundInvoicesEventArgs();
            OnGetOutboundInvoices(arg);
            return arg.Invoices;
        }

        private IEnumerable<AnnulmentOperationType> RaiseGetOutboundAnnulments()
        {
            OutboundAnnulmentEventArgs arg = new OutboundAnnulmentEventArgs();
            OnGetOutboundAnnulments(arg);
            return arg.Invoices;
        }
 
        
        /// <summary>
        /// Kimenő számla (típus:InvoiceOperationType) listából  ManageInvoiceRequest üzenetek összeállítása
        /// N darabonként
        /// 
        /// </summary>
        /// <param name="invoices"></param>
        /// <returns></returns>
        private List<ManageInvoiceRequest> CreateOutboundInvoiceMessages(IEnumerable<InvoiceOperationType> invoices)
        {
            // One value sizes every request. For example, 7 invoices with a batch size of 3 give
            // three requests holding 3, 3 and 1 invoices.
            int batchSize = Settings.SzamlaPerKerelem;
            Logger.Trace("[{0}]BatchSize: {1}", Settings.Nev, batchSize);
            // Avoids a second enumeration when the caller already passed an array, as
            // ManageInvoices does.
            InvoiceOperationType[] arrInvoices = invoices as InvoiceOperationType[] ?? invoices.ToArray();
            Logger.Info("[{0}]Küldésre kijelölt elemek száma: {1}", Settings.Nev, arrInvoices.Length);
            List<ManageInvoiceRequest> messages = new List<ManageInvoiceRequest>();

            int messageCount = 0;
            // The outer loop starts one request per batch and advances i by batchSize only after
            // the inner loop, so i always points at the first item of the next batch.
            for (int i = 0; i < arrInvoices.Length;)
            {
                messageCount++;
                ManageInvoiceRequest message = new ManageInvoiceRequest();
                messages.Add(message);
                Logger.Info("[{0}]: {1}. üzenet összeállítása:", Settings.Nev, messageCount);
                // Stops at either the batch size or the end of the array, which is what makes the
                // last request shorter. In the 7-by-3 example it takes j = 0 only when i = 6.
                for (int j = 0; j < batchSize && i + j < arrInvoices.Length; j++)
                {
                    var invoice = arrInvoices[i + j];
                    try
                    {
                        // The index is the current entry count plus one, not j + 1, so it stays
                        // dense after a failure. If the second invoice of a batch throws, it is
                        // removed, and the third invoice gets index 2.
                        invoice.Index = message.InvoiceOperations.InvoiceOperation.Count + 1;
                        message.InvoiceOperations.InvoiceOperation.Add(invoice);
                        // AddInvoice records the item by its index in message.Invoices. That
                        // mapping feeds the log line after the batch, and the catch block cleans
                        // it up by index.
                        message.AddInvoice(invoice.Index, invoice);
                        // Tells the client which index this invoice number received inside its
                        // request; status results later refer to invoices by that index within a
                        // transaction.
                        OnInvoiceIndexed(new InvoiceIndexedEventArgs(invoice.InvoiceNumber, invoice.Index));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "Hiba történt az XML létrehozása közben: " + invoice.InvoiceNumber);
                        // a számla kimarad az üzenetből, a hibát a hívó is megkapja
                        message.InvoiceOperations.InvoiceOperation.Remove(invoice);
                        // The index was set before the failing step, so it identifies the entry to
                        // drop even if AddInvoice had not yet stored it.
                        message.Invoices.Remove(invoice.Index);
                        // The error is reported as a one-item request containing only the failed
                        // invoice, so the client can mark that invoice alone as a communication
                        // error while the rest of the batch goes on.
                        OnNavError(new NavErrorEventArgs(new ManageInvoiceRequest { InvoiceOperations = { InvoiceOperation = { invoice } } }, InvoiceStatusTypeExtended.CommunicationError, "Hiba történt az XML létrehozása közben: " + ex.Message));
                    }
                }
                Logger.Info("[{0}]: {2}. üzenetbe foglalt számlaszám(ok): {1}", Settings.Nev, string.Join(", ", message.Invoices.Select(kv => "{" + kv.Key + ", \"" + kv.Value.InvoiceNumber + "\"}")), messageCount);
                // Advances by the batch size even if some items were dropped, because the dropped
                // items were consumed from the array rather than retried.
                i += batchSize;
            }

            return messages;
        }

        /// <summary>
        /// Same batching and indexing scheme as for invoices, applied to technical annulments. The
        /// index counts entries in AnnulmentOperations, so it starts again at 1 in each request.
        /// </summary>
        private List<ManageAnnulmentRequest> CreateOutboundAnnulmentMessages(IEnumerable<AnnulmentOperationType> invoices)
        {
            int batchSize = Settings.SzamlaPerKerelem;
            Logger.Trace("[{0}]BatchSize: {1}", Settings.Nev, batchSize);
            var arrInvoices = invoices as AnnulmentOperationType[] ?? invoices.ToArray();

            List<ManageAnnulmentRequest> messages = new List<ManageAnnulmentRequest>();

            int messageCount = 0;
            for (int i = 0; i < arrInvoices.Length;)
            {
                messageCount++;
                ManageAnnulmentRequest message = new ManageAnnulmentRequest();
                messages.Add(message);
                Logger.Info("[{0}]: {1}. technikai érvénytelenítés üzenet összeállítása:", Settings.Nev, messageCount);

                for (int j = 0; j < batchSize && i + j < arrInvoices.Length; j++)
                {
                    var invoice = arrInvoices[i + j];
                    try
                    {
                        invoice.Index = message.AnnulmentOperations.Count + 1;
                        message.AnnulmentOperations.Add(invoice);
                        message.AddInvoice(invoice.Index, invoice);
                        OnInvoiceIndexed(new InvoiceIndexedEventArgs(invoice.InvoiceNumber, invoice.Index));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "Hiba történt az XML létrehozása közben: " + invoice.InvoiceNumber);
                        // a technikai érvénytelenítés kimarad az üzenetből, a hibát a hívó is megkapja
                        message.AnnulmentOperations.Remove(invoice);
                        message.Invoices.Remove(invoice.Index);
                        // A failed annulment is reported on its own, wrapped in a single-item
                        // request, and the remaining annulments stay in the batch.
                        OnNavError(new NavErrorEventArgs(new ManageAnnulmentRequest { AnnulmentOperations = { invoice } }, InvoiceStatusTypeExtended.CommunicationError, "Hiba történt az XML létrehozása közben: " + ex.Message));
                    }
                }

                Logger.Info("[{0}]: {2}. technikai érvénytelenítés üzenetbe foglalt számlaszám(ok): {1}", Settings.Nev, string.Join(", ", message.Invoices.Select(kv => "{" + kv.Key + ", \"" + kv.Value.InvoiceNumber + "\"}")), messageCount);
                
                // Moves to the next batch start regardless of how many annulments survived in this
                // one.
                i += batchSize;
            }

            return messages;
        }
      
        /// <summary>
        /// Adatszolgáltatás:
        /// A kimenő számlák NAV Online Számla 3.0-ás protokollon keresztül történő elküldése
        /// </summary>
        /// <remarks/>
        private void ManageInvoices()
        {
            Logger.Trace("[{0}][E] ManageInvoices()", Settings.Nev);
            

            {

                // Materialized once, so the emptiness check, the batching and the count logged
                // below all see the same snapshot of the client's data.
                var outboundInvoices = RaiseGetOutboundInvoices().ToArray();
                if (!outboundInvoices.Any())
                {
                    Logger.Info("Nincs küldendő számla.");
                    return;
                }

                // Requests are built before a token is fetched, so even when the token exchange
                // fails, every built request can be reported to the client as an error.
                List<ManageInvoiceRequest> messages = CreateOutboundInvoiceMessages(outboundInvoices);
                Logger.Info("[{0}]Küldésre kijelölt elemek száma: {1}", Settings.Nev, outboundInvoices.Length);

                // Starts empty, and a thrown exception leaves it empty, so the check below catches
                // both a failed exchange and an empty result returned by GetDecodedExchangeToken.
                string exchangeTokenDecodedString = "";
                try
                {
                    exchangeTokenDecodedString = GetDecodedExchangeToken();
                }
                catch (Exception tokenex)
                {
                    Logger.Error(tokenex);
                }

                string hibaUzenet = "";
                // Without a usable first token nothing is sent: each request gets a NavError with
                // CommunicationError, and the method returns without sending.
                if (string.IsNullOrEmpty(exchangeTokenDecodedString))
                {
                    hibaUzenet = $"[{Settings.Nev}] A NAV-tól viszakapott exchangeToken (={exchangeTokenDecodedString} ) érvénytelen! A feldolgozása megszakítva!";
                    Logger.Error("[{0}]{1}", Settings.Nev, hibaUzenet);
                    messages.ForEach(message => OnNavError(new NavErrorEventArgs(message, InvoiceStatusTypeExtended.CommunicationError, hibaUzenet)));
                    return;
                }

                // The first request uses the token fetched above. Every later request calls
                // GetDecodedExchangeToken again, because a token serves only one request. Three
                // requests therefore mean three token exchanges in total.
                int messageCount = 0;
                foreach (var message in messages)
                {
                    Logger.Info("[{0}]: {1}. üzenet küldése...", Settings.Nev, ++messageCount);                

                    // EXCHANGE - TOKEN (ManageInvoice és ManageAnnulment üzenetekbe)
                    message.ExchangeToken = messageCount == 1 ? exchangeTokenDecodedString : GetDecodedExchangeToken(); // a token egyszer használható
                    

                    ManageInvoiceResponse response = null;
                    try
                    {
                        // A thrown exception is only logged here and leaves response null. A null
                        // response raises no status or error event for this request.
                        response = v3.Send(message);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                    
                    if (response != null)
                    {
                        // An OK result reports the whole request as Delivered together with its
                        // transaction id, which the client can later return as pending for
                        // QueryTransactionStatus.
                        if (response.Result.FuncCode == FunctionCodeType.OK)
                        {
                            Logger.Info("[{0}]: {1}. üzenet küldése sikeres. TranzakcióId: {2}", Settings.Nev, messageCount, response.TransactionId);
                            OnNavStatusUpdated(new NavStatusUpdatedEventArgs(message, InvoiceStatusTypeExtended.Delivered, response.TransactionId));
                            continue;
                        }
                        // Any other function code is reported as a CommunicationError, and the NAV
                        // result plus transaction id are serialized to JSON for both the log and
                        // the client.
                        hibaUzenet = $"[{Settings.Nev}]{messageCount} üzenet küldése sikertelen.\r\n{JsonConvert.SerializeObject(new {result = response.Result, transactionId = response.TransactionId})}";
                        Logger.Error(hibaUzenet);
                        OnNavError(new NavErrorEventArgs(message, InvoiceStatusTypeExtended.CommunicationError, hibaUzenet));
                    }
                }
            }

            Logger.Trace("[{0}][X] ManageInvoices()", Settings.Nev);
        }

        /// <summary>
        /// Follows ManageInvoices step for step: it takes annulments from the client, batches them,
        /// fetches a token per request, sends, and reports Delivered or an error. It is public, so
        /// calling it alone does not attach the client handlers.
        /// </summary>
        public void ManageAnnulment()
        {
            Logger.Trace("[{0}][E] ManageAnnulment()", Settings.Nev);
            string hibaUzenet;

            {

                // Materialized once, so the emptiness check, batching and logged count all refer
                // to the same array.
                var outboundInvoices = RaiseGetOutboundAnnulments().ToArray();
                if (!outboundInvoices.Any())
                {
                    Logger.Info("Nincs küldendő technikai érvénytelenítés.");
                    return;
                }

                List<ManageAnnulmentRequest> messages = CreateOutboundAnnulmentMessages(outboundInvoices);
                Logger.Info("[{0}]Küldésre kijelölt elemek száma: {1}", Settings.Nev, outboundInvoices.Length);

                // Empty means no usable token, whether the exchange threw or returned nothing. In
                // that case none of the annulment requests is sent.
                string exchangeTokenDecodedString = "";
                try
                {
                    exchangeTokenDecodedString = GetDecodedExchangeToken();
                }
                catch (Exception tokenex)
                {
                    Logger.Error(tokenex);
                }

                // Every built annulment request is failed with CommunicationError before
                // returning, so the client hears about each of them.
                if (string.IsNullOrEmpty(exchangeTokenDecodedString))
                {
                    hibaUzenet = $"[{Settings.Nev}] A NAV-tól viszakapott exchangeToken (={exchangeTokenDecodedString} ) érvénytelen! A feldolgozása megszakítva!";
                    Logger.Error("[{0}]{1}", Settings.Nev, hibaUzenet);
                    messages.ForEach(message => OnNavError(new NavErrorEventArgs(message, InvoiceStatusTypeExtended.CommunicationError, hibaUzenet)));
                    return;
                }

                int messageCount = 0;
                foreach (var message in messages)
                {
                    Logger.Info("[{0}]: {1}. technikai érvénytelenítés üzenet küldése...", Settings.Nev, ++messageCount);                   

                    // EXCHANGE - TOKEN (ManageInvoice és ManageAnnulment üzenetekbe)
                    message.ExchangeToken = messageCount == 1 ? exchangeTokenDecodedString : GetDecodedExchangeToken(); // a token egyszer használható
                    

                    // As with invoices, an exception only logs and leaves response null, and a
                    // null response raises no event for this request.
                    ManageAnnulmentResponse response = null;
                    try
                    {
                        response = v3.Send(message);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }

                    
                    if (response != null)
                    {
                        if (response.Result.FuncCode == FunctionCodeType.OK)
                        {
                            Logger.Info("[{0}]: {1}. technikai érvénytelenítés üzenet küldése sikeres. TranzakcióId: {2}", Settings.Nev, messageCount, response.TransactionId);
                            OnNavStatusUpdated(new NavStatusUpdatedEventArgs(message, InvoiceStatusTypeExtended.Delivered, response.TransactionId));
                            continue;
                        }
                        // Non-OK results are serialized together with the transaction id into the
                        // error text passed to NavError.
                        hibaUzenet = $"[{Settings.Nev}]{messageCount} technikai érvénytelenítés üzenet küldése sikertelen.\r\n{JsonConvert.SerializeObject(new {result = response.Result, transactionId = response.TransactionId})}";
                        Logger.Error(hibaUzenet);
                        OnNavError(new NavErrorEventArgs(message, InvoiceStatusTypeExtended.CommunicationError, hibaUzenet));
                    }
                }
            }

            Logger.Trace("[{0}][X] ManageAnnulment()", Settings.Nev);
        }

        /// <summary>
        /// Adatszolgáltatás:
        /// Korábban létrejött tranzakciók (bejelentések) feldolgozása státusztól függően
        /// 1. NAV hívása transzakció lekérésére
        /// 2. Tranzakciók beazonosítása
        /// 3. Számla státusz frissítése
        /// </summary>
        /// <remarks>
        /// Amelyik transzakciókhoz nem található számla, azok logban jeleznek.
        /// </remarks>
        public void QueryTransactionStatus()
        {
            Logger.Trace("[{0}][E] QueryTransactionStatus()", Settings.Nev);
           
            // Materialized once because the same array is grouped, counted and finally handed back
            // whole through UpdatePendingInvoices.
            var invoiceInfos = RaiseGetPendingInvoices().ToArray();
            if (!invoiceInfos.Any())
            {
                // With nothing pending, the method returns before UpdatePendingInvoices is raised.
                return;
            }

            // Groups by transaction id so that NAV is asked once per transaction. For example,
            // five pending invoices spread over two transactions lead to two requests.
            var invoicesByTransactionId = invoiceInfos.GroupBy(invoice => invoice.TransactionId).ToDictionary(i => i.Key, i => i.ToArray());
            Logger.Info("[{0}]Státuszlekérdezés szükséges {1} db tranzakciónál ({2} db számla)", Settings.Nev, invoicesByTransactionId.Count, invoiceInfos.Length);

            foreach (var item in invoicesByTransactionId) {
                string transactionId = item.Key;
                var transactionInvoices = item.Value;

                var message = new QueryTransactionStatusRequest() { TransactionId = transactionId };
                QueryTransactionStatusResponse response = null;
                try
                {
                    // A thrown exception is logged and leaves response null, which skips this
                    // transaction, so its invoices keep their current status.
                    response = v3.Send(message);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
                // Only a missing response or an ERROR function code skips the transaction; any
                // other code goes on to process the results.
                if (response != null && response.Result.FuncCode != FunctionCodeType.ERROR)
                {
                    // An answer with no processing results means NAV did not find the transaction,
                    // so every invoice in it gets a message and is marked Aborted.
                    if (response.ProcessingResults?.ProcessingResult == null || !response.ProcessingResults.ProcessingResult.Any())
                    {

                        foreach (var invoiceInfo in transactionInvoices)
                        {
                            invoiceInfo.AddMessage(new TechnicalValidationResultType() { Message = "A NAV nem találta meg a tranzakció id-t." });
                            invoiceInfo.Status = InvoiceStatusTypeExtended.Aborted;
                        }
                        Logger.Error("A NAV nem találta meg a tranzakció id-t.");
                    }
                    else
                    {
                        //QueryTransactionStatusResponseType.ProcessingResults.ProcessingResult array of ProcessingResultType
                        Logger.Info("[{0}]: [{1}] tranzakció lekérdezése sikeres.", Settings.Nev, transactionId);
                        foreach (var processingResult in response.ProcessingResults.ProcessingResult)
                        {
                            // Matches on Index within this transaction only. A result with no
                            // matching invoice is logged and skipped. SingleOrDefault throws if
                            // two pending invoices in one transaction share an index.
                            var invoiceInfo = transactionInvoices.SingleOrDefault(i => i.Index == processingResult.Index);
                            if (invoiceInfo == null)
                            {
                                Logger.Error("[{0}]A NAV által visszaadott tranzakcióId:{1} és index:{2} hez tartozó számlát nem sikerült megtalálni!", Settings.Nev, transactionId, processingResult.Index);
                                continue;
                            }

                            // Technical and business validation messages are both attached before
                            // the status is set, because the DONE branch below checks AnyMessages.
                            foreach (var msg in processingResult.TechnicalValidationMessages)
                            {
                                invoiceInfo.AddMessage(msg);
                            }

                            foreach (var msg in processingResult.BusinessValidationMessages)
                            {
                                invoiceInfo.AddMessage(msg);
                            }

                            // Captures the status text before the mapping so that the log line can
                            // show the transition from the old status to the new one.
                            var statusCurrent = invoiceInfo.GetNavStatusText();
                            #region InvoiceStatusType
                            // InvoiceStatusType
                            //A számla NAV-nál nyilvántartott feltöltési állapota
                            if (
                                processingResult.InvoiceStatus ==
                                InvoiceStatusType.ABORTED)
                            {
                                invoiceInfo.Status = InvoiceStatusTypeExtended.Aborted;
                            }
                            else if (processingResult.InvoiceStatus ==
                                     InvoiceStatusType.DONE)
                            {
                                // DONE turns into DoneWithErrors whenever the invoice has any
                                // messages, including the validation messages just added, and into
                                // Done otherwise.
                                invoiceInfo.Status = invoiceInfo.AnyMessages
                                    ? InvoiceStatusTypeExtended.DoneWithErrors
                                    : InvoiceStatusTypeExtended.Done;
                            }
                            else if (processingResult.InvoiceStatus ==
                                     InvoiceStatusType.RECEIVED)
                            {
                                // RECEIVED, PROCESSING and SAVED map to their extended
                                // counterparts one to one. Any other InvoiceStatus value leaves
                                // the status unchanged.
                                invoiceInfo.Status = InvoiceStatusTypeExtended.Received;
                            }
                            else if (processingResult.InvoiceStatus ==
                                     InvoiceStatusType.PROCESSING)
                            {
                                invoiceInfo.Status = InvoiceStatusTypeExtended.Processing;
                            }
                            else if (processingResult.InvoiceStatus ==
                                     InvoiceStatusType.SAVED)
                            {
                                invoiceInfo.Status = InvoiceStatusTypeExtended.Saved;
                            }
                            
                            #endregion
                            var statusAfter = invoiceInfo.GetNavStatusText();

                            Logger.Info("[{0}] {1}: {2} -> {3}", Settings.Nev, invoiceInfo.InvoiceNumber, statusCurrent, statusAfter);
                        }
                    }
                    
                }
            }

            // Hands back the whole array, including invoices whose transaction was skipped or left
            // unchanged, so the client can persist all of them in one place.
            OnUpdatePendingInvoices(new PendingInvoicesEventArgs(invoiceInfos));

            Logger.Trace("[{0}][X] QueryTransactionStatus()", Settings.Nev);
        }

        /// <summary>
        /// 0. Token lekérdezése
        /// 1. exchange-token string
        /// 2. decodolt exchange-token string
        /// Hívja:  ManageInvoices();
        /// </summary>
        public string GetDecodedExchangeToken()
        {
            // Returns the decoded token, or an empty string when the exchange throws or returns
            // null. Callers treat the empty string as failure.
            TokenExchangeResponse token = null;
            try
            {
                token = v3.TokenExchange(); //hívás NAV rendszerbe tokenExchange
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            if (token == null)
            {
                return "";
            }

            // The decoding key depends on the mode: CsereKulcs is used when Mukodes is Mode.Eles,
            // and TesztCsereKulcs in every other mode.
            return v3.GetDecodedExchangeToken(token, Settings.Mukodes == Mode.Eles ? Settings.CsereKulcs : Settings.TesztCsereKulcs);
        }         
        #endregion
    }
}
