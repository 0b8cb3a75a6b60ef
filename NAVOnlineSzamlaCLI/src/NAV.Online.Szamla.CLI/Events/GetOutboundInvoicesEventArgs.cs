/*
 * Event data holding an editable list of invoice operations that handlers can add to or remove
 * from. Invoices copies the list into a new array on each read, so changing that array leaves the
 * list unchanged.
 */
using NAV.Online.Szamla.Model.v3.API;
using System;
using System.Collections.Generic;

namespace NAV.Online.Szamla.CLI.Events
{
    public class GetOutboundInvoicesEventArgs : EventArgs
    {
        private List<InvoiceOperationType> _invoices = new List<InvoiceOperationType>();

        internal GetOutboundInvoicesEventArgs()
        {

        }

        public InvoiceOperationType[] Invoices => _invoices.ToArray();

        public void AddInvoice(InvoiceOperationType invoice)
        {
            _invoices.Add(invoice);
        }

        public void RemoveInvoice(InvoiceOperationType invoice)
        {
            // Removes only the first equal entry; an entry not in the list is ignored.
            _invoices.Remove(invoice);
        }
    }

}
