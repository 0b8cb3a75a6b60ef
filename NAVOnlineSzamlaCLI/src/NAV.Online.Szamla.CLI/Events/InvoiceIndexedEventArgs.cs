/*
 * Read-only event data that pairs an invoice number with an integer index, both set once by the
 * internal constructor.
 */
using System;

namespace NAV.Online.Szamla.CLI.Events
{
    public class InvoiceIndexedEventArgs : EventArgs
    {
        internal InvoiceIndexedEventArgs(string invoiceNumber, int index)
        {
            Index = index;
            InvoiceNumber = invoiceNumber;
        }

        public int Index { get; private set; }

        public string InvoiceNumber { get; private set; }
    }
}
