/*
 * Protocol-error event data that adds nothing to its base: it passes the request, status and
 * message straight through, but its constructor is public.
 */
using NAV.Common;
using NAV.Online.Szamla.Model.v3.API;

namespace NAV.Online.Szamla.CLI.Events
{
    public class ProtocolErrorEventArgs : NavErrorEventArgs
    {
        public ProtocolErrorEventArgs(BasicRequestType request, InvoiceStatusTypeExtended status, string errorMessage) : base(request, status, errorMessage) {

        }
    }
}
