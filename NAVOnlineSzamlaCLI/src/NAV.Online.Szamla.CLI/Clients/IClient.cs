/*
 * Declares eight callbacks a client implements, one per event kind, each receiving a single
 * event-args object and returning nothing.
 */
using NAV.Online.Szamla.CLI.Events;

namespace NAV.Online.Szamla.CLI.Clients
{
	public interface IClient
	{
		void NavError(NavErrorEventArgs e);
		void NavStatusUpdated(NavStatusUpdatedEventArgs e);
		void InvoiceIndexed(InvoiceIndexedEventArgs e);
		void GetOutboundInvoices(GetOutboundInvoicesEventArgs e);
		void GetOutboundAnnulments(OutboundAnnulmentEventArgs e);
		void GetPendingInvoices(PendingInvoicesEventArgs e);
		/// <summary>
		/// Shares PendingInvoicesEventArgs with GetPendingInvoices.
		/// </summary>
		void UpdatePendingInvoices(PendingInvoicesEventArgs e);
		void ProtocolError(ProtocolErrorEventArgs e);
	}
}
