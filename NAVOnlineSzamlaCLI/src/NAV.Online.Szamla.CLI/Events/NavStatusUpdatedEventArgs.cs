using NAV.Common;
using NAV.Online.Szamla.Model.v3.API;
using System;
using System.Linq;

namespace NAV.Online.Szamla.CLI.Events
{
    /// <summary>
    /// Event data for a status NAV accepted. Status, TransactionId and the request are set once in
    /// the internal constructor and cannot change afterwards.
    /// </summary>
    public class NavStatusUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// A NAV visszajelzésben elfogadott státusz
        /// </summary>
        public InvoiceStatusTypeExtended Status { get; private set; }
        /// <summary>
        /// Tranzakció azonosítója
        /// </summary>
        public string TransactionId { get; private set; }
        /// <summary>
        /// Amire a visszajelzés vonatkozott
        /// </summary>
        private readonly BasicRequestType _request;

        /// <summary>
        /// Az esemény konstruktora
        /// </summary>
        /// <param name="request">Amire a visszajelzés vonatkozott
        ///     <see cref="BasicRequestType"/>
        ///     <see cref="ManageAnnulmentRequestType"/>
        ///     <see cref="ManageInvoiceRequestType"/> 
        ///</param>
        internal NavStatusUpdatedEventArgs(BasicRequestType request, InvoiceStatusTypeExtended status, string transactionId)
        {
            _request = request;
            Status = status;
            TransactionId = transactionId;
        }

        /// <summary>
        /// A számlák számlaszámai, amelyekre a visszajelzés vonatkozott
        /// <list type="table">
        ///     <item>
        ///         <see cref="ManageAnnulmentRequest"/>
        ///     </item>
        ///     <item>
        ///         <see cref="ManageInvoiceRequest"/> 
        ///     </item>
        /// </list>
        /// Egyéb kérés esetén üres tömb.
        /// </summary>
        public string[] InvoiceNumbers
        {
            get
            {
                // Only the two manage request types yield numbers, and every other request gives
                // an empty array. Each get builds a fresh array in request order, keeping
                // duplicates. A null InvoiceOperations, InvoiceOperation or AnnulmentOperations
                // throws NullReferenceException here.
                if (_request is ManageInvoiceRequest)
                {
                    return ((ManageInvoiceRequest)_request)
                        .InvoiceOperations
                            .InvoiceOperation
                                .Select(i => i.InvoiceNumber)
                                    .ToArray();
                }

                if (_request is ManageAnnulmentRequest)
                {
                    return ((ManageAnnulmentRequest)_request)
                        .AnnulmentOperations
                            .Select(i => i.InvoiceNumber)
                                .ToArray();
                }

                // This is the shared empty instance, never null.
                return Array.Empty<string>();
            }
        }
    }
}
