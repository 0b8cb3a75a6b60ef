using NAV.Common;
using NAV.Online.Szamla.Model.v3.API;
using System;
using System.Linq;

namespace NAV.Online.Szamla.CLI.Events
{
    /// <summary>
    /// Event data for a NAV response that reported an error. Status and ErrorMessage are fixed once
    /// in the constructor, and the constructor is internal, so only this assembly can raise it.
    /// </summary>
    public class NavErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Technikai visszajelzés esetén a NAV visszajelzésben adott hibakód, amire nincs implementálva a megfelelő kezelés 
        /// </summary>
        public InvoiceStatusTypeExtended Status { get; private set; }
        /// <summary>
        /// Technikai visszajelzés esetén a NAV visszajelzésben érkező ProcessingError/ValidationMessages/FunctionalError értéke
        /// </summary>
        public string ErrorMessage { get; private set; }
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
        internal NavErrorEventArgs(BasicRequestType request, InvoiceStatusTypeExtended status, string errorMessage)
        {
            _request = request;
            Status = status;
            ErrorMessage = errorMessage;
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
                // The request is checked type by type, and any other BasicRequestType gets an
                // empty array. A new array is built on every get, so callers may change it freely.
                // InvoiceOperations and its InvoiceOperation list must be set, because a null
                // there throws NullReferenceException. Numbers keep request order, and duplicates
                // are kept.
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

                // This is the shared empty instance, so the property never returns null.
                return Array.Empty<string>();
            }
        }
    }
}
