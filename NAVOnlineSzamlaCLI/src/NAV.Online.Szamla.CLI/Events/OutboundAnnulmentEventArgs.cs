/*
 * Event data holding an editable list of annulment operations for handlers to change. Invoices
 * copies the list into a new array on each read, so edits to that array are not kept.
 */
using NAV.Online.Szamla.Model.v3.API;
using System;
using System.Collections.Generic;

namespace NAV.Online.Szamla.CLI.Events
{
    public class OutboundAnnulmentEventArgs : EventArgs
    {
        private List<AnnulmentOperationType> _szamlak = new List<AnnulmentOperationType>();

        internal OutboundAnnulmentEventArgs()
        {

        }

        public AnnulmentOperationType[] Invoices => _szamlak.ToArray();

        public void AddSzamla(AnnulmentOperationType szamla)
        {
            _szamlak.Add(szamla);
        }

        public void RemoveSzamla(AnnulmentOperationType szamla)
        {
            // Removes only the first equal entry; an entry not in the list is ignored.
            _szamlak.Remove(szamla);
        }
    }
}
