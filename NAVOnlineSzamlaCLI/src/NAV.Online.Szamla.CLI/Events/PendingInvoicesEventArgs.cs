using System;
using System.Collections.Generic;
using System.Linq;

namespace NAV.Online.Szamla.CLI.Events
{
    public class PendingInvoicesEventArgs : EventArgs
    {
        readonly ICollection<InvoiceInfo> _invoiceInfos;

        /// <summary>
        /// Esemény konstruktor
        /// </summary>
        /// <param name="invoiceInfos">[opcionális] Tranzakcióhoz tartozó számla numerikus sorszáma és tranzakció azonosító</param>
        internal PendingInvoicesEventArgs(ICollection<InvoiceInfo> invoiceInfos = null)
        {
            // The caller's collection is kept, not copied, so AddInvoice also adds to it. A
            // read-only collection such as an array makes Add throw NotSupportedException.
            _invoiceInfos = invoiceInfos;

            // Null becomes an empty list, so the array properties return empty arrays instead of
            // throwing.
            if (invoiceInfos == null)
                _invoiceInfos = new List<InvoiceInfo>();
        }

        /// <summary>
        /// [opcionális] Tranzakcióhoz tartozó számla numerikus sorszáma és tranzakció azonosító
        /// </summary>
        public InvoiceInfo[] InvoiceInfos => _invoiceInfos.ToArray();

        /// <summary>
        /// [Opcionális], <br></br>Feldolgozás alatt álló számlák számlaszáma <br></br>
        /// Az <see cref="InvoiceInfos"/> elemeinek <see cref="InvoiceInfo.InvoiceNumber"/> értékei
        /// </summary>
        public string[] InvoiceNumbers => _invoiceInfos.Select(i => i.InvoiceNumber).ToArray();

        /// <summary>
        /// [Opcionális] Feldolgozás alatt álló számlák tranzakció azonosítója 
        /// <br></br>
        /// Az <see cref="InvoiceInfos"/> elemeinek <see cref="InvoiceInfo.TransactionId"/> értékei
        /// </summary>
        public string[] TransactionIds => _invoiceInfos.Select(i => i.TransactionId).ToArray();

        public void AddInvoice(InvoiceInfo invoice)
        {
            _invoiceInfos.Add(invoice);
        }

        public void AddInvoice(string invoiceNumber, string transactionId, int index)
        {
            var item = new InvoiceInfo(invoiceNumber, transactionId, index);

            AddInvoice(item);
        }
    }
}
