/*
 * Sends one NAV API request and returns its parsed answer. It fills the header, user block with
 * signature and software block, posts the serialized XML to an endpoint chosen from settings and
 * the request type, and deserializes the reply into the response type registered for that request
 * type. When NAV answers with an HTTP error body, it parses the GeneralErrorResponse, raises the
 * protocol error event, and then throws. Settings, the endpoint and response maps and the header
 * builders are static members shared by the partial class v3.
 */
using NAV.Online.Szamla;
using NAV.Online.Szamla.CLI;
using NAV.Online.Szamla.CLI.Events;
using NAV.Online.Szamla.Model.v3.API;
using NAV.Tools;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Nav.Online.Szamla
{
    public static partial class v3
    {
        /// <summary>
        /// A kérés fejléceinek kitöltése, elküldése a NAV-nak és a válasz beolvasása
        /// </summary>
        /// <exception cref="NavErrorException">A NAV HTTP hibával válaszolt</exception>
        public static BasicOnlineInvoiceResponseType Send(BasicOnlineInvoiceRequestType request)
        {
            Logger.Trace("[{0}][E] Send(request = {1})", Settings.Nev, request.GetType().Name);

            request.Header = GetRequestHeader();
            // The "N" form gives 32 hex digits without dashes, cut to 30 here; every call gets a
            // fresh id.
            request.Header.RequestId = Guid.NewGuid().ToString("N").CutLength(30);
            request.Header.Timestamp = DateTime.UtcNow;
            request.User = GetUserHeader();
            // The signature is computed only after RequestId and Timestamp are assigned, so
            // whatever it reads from the request matches what is sent.
            request.User.RequestSignature = GetRequestSignature(request);
            request.Software = GetSoftwareHeader();

            string baseUrl = string.IsNullOrEmpty(Settings.NavUrl)
                ? (Settings.Mukodes == Mode.Eles ? ProductionUrl : StagingUrl)
                : Settings.NavUrl.TrimEnd('/') + "/";
            // A request type missing from RequestToEndpoint throws KeyNotFoundException before
            // anything goes on the network.
            string url = baseUrl + RequestToEndpoint[request.GetType()];
            byte[] body = Encoding.UTF8.GetBytes(request.Serialize());

            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(url);
            httpRequest.Method = "POST";
            httpRequest.ContentType = "application/xml";
            httpRequest.Accept = "application/xml";
            using (Stream stream = httpRequest.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }

            BasicOnlineInvoiceResponseType result;
            try
            {
                using (WebResponse response = httpRequest.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    // The response type is looked up by request type and cast to the common base
                    // type that the caller receives.
                    result = (BasicOnlineInvoiceResponseType)XmlSerialization.Deserialize(RequestToResponse[request.GetType()], stream);
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                // Reached only when the server answered with an HTTP error and a body; failures
                // with no response, such as a refused connection, propagate untouched.
                GeneralErrorResponse error;
                using (Stream stream = ex.Response.GetResponseStream())
                {
                    error = GeneralErrorResponse.Deserialize(stream);
                }
                // The event is raised before throwing, so subscribers can record
                // CommunicationError even though the caller only sees the exception.
                OnProtocolError(new ProtocolErrorEventArgs(request, InvoiceStatusTypeExtended.CommunicationError, error.GetMessage(ex)));
                error.Throw(ex);
                // Rethrows the original WebException with its stack if error.Throw returns without
                // throwing.
                throw;
            }

            // The exit trace is written only on success.
            Logger.Trace("[{0}][X] Send(request = {1})", Settings.Nev, request.GetType().Name);

            return result;
        }
    }
}
