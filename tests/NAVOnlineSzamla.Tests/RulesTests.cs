/*
 * Tests rules that need no server: decoding the exchange token with the exchange key, the settings
 * check listing each fault, InvoiceInfo's explanations of error codes and its status texts, and
 * which invoice numbers the error event arguments take from a request. The assembly attribute here
 * turns off xUnit test parallelization for the whole test assembly, so the classes that change the
 * static v3.Settings and events never run at the same time.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using NAV.Common;
using NAV.Online.Szamla;
using NAV.Online.Szamla.CLI;
using NAV.Online.Szamla.CLI.Events;
using NAV.Online.Szamla.Model.v3.API;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NAVOnlineSzamla.Tests
{
    /// <summary>
    /// A feladatok alatti szabályok, amelyekhez nem kell szerver
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void ExchangeTokenIsDecodedWithTheExchangeKey()
        {
            // Sixteen ASCII characters give 16 UTF-8 bytes, an AES-128 key.
            const string key = "FEDCBA9876543210";
            using var aes = Aes.Create();
            aes.Key = Encoding.UTF8.GetBytes(key);
            // Builds the encoded token that decoding must reverse: AES in ECB mode with PKCS7
            // padding under the key's UTF-8 bytes.
            var encoded = aes.EncryptEcb(Encoding.UTF8.GetBytes("0e1f2c3b-token"), PaddingMode.PKCS7);

            var response = new TokenExchangeResponse { EncodedExchangeToken = encoded };

            Assert.Equal("0e1f2c3b-token", Nav.Online.Szamla.v3.GetDecodedExchangeToken(response, key));
            // A different key makes decryption fail with a CryptographicException or a type
            // derived from it, which ThrowsAny accepts.
            Assert.ThrowsAny<CryptographicException>(() => Nav.Online.Szamla.v3.GetDecodedExchangeToken(response, "0123456789ABCDEF"));
        }

        [Fact]
        public void SettingsCheckListsEveryFaultAndNothingOnCompleteSettings()
        {
            var settings = TestSettings.Complete();
            // Complete settings produce an empty list, not null.
            Assert.Empty(settings.Ellenorzes());

            // Six faults at once: a password too short for a SHA-512 hash, a 7-digit tax number, a
            // 5-character SoftwareId, zero items per request, and an empty name and signing key.
            settings.Jelszo = "abc";
            settings.Adoszam = "1234567";
            settings.SoftwareId = "SHORT";
            settings.SzamlaPerKerelem = 0;
            settings.Nev = "";
            settings.AlairoKulcs = "";
            var messages = settings.Ellenorzes();

            Assert.Contains("A technikai felhasználó jelszava valószínűleg nem Sha512 kódolt!", messages);
            Assert.Contains("Az adószám valószínűleg érvénytelen (hossz <> 8)!", messages);
            Assert.Contains("A SoftwareId valószínűleg érvénytelen (hossz <> 18)!", messages);
            Assert.Contains("Az egy üzenetben beküldhető maximális elemek száma nincs beállítva!", messages);
            Assert.Contains("Az üzemeltető neve nincs beállítva!", messages);
            Assert.Contains("Az aláírókulcs nincs beállítva!", messages);
            Assert.Equal(6, messages.Length); // each fault once
        }

        [Fact]
        public void InvoiceInfoExplainsKnownCodesAndStatuses()
        {
            var info = new InvoiceInfo("SZ-1", "TR1", 1);
            info.AddMessage(new TechnicalValidationResultType { ValidationResultCode = TechnicalResultCodeType.ERROR, ValidationErrorCode = "SCHEMA_VIOLATION", Message = "séma" });
            // A message with no code gets an empty HibaKod.
            info.AddMessage(new TechnicalValidationResultType { Message = "A NAV nem találta meg a tranzakció id-t." });
            info.AddMessage(new BusinessValidationResultType { ValidationResultCode = BusinessResultCodeType.ERROR, ValidationErrorCode = "INVOICE_NUMBER_NOT_UNIQUE", Message = "nem egyedi" });
            // The same code as a warning gets no explanation; only the error result is explained.
            info.AddMessage(new BusinessValidationResultType { ValidationResultCode = BusinessResultCodeType.WARN, ValidationErrorCode = "INVOICE_NUMBER_NOT_UNIQUE", Message = "figyelmeztetés" });

            // Each stored message is a JSON object with Message and HibaKod fields.
            var messages = info.Messages.Select(JObject.Parse).ToArray();

            Assert.Equal(new[] { "séma", "A NAV nem találta meg a tranzakció id-t.", "nem egyedi", "figyelmeztetés" }, messages.Select(m => (string)m["Message"]));
            Assert.Equal(new[] { "nem séma-valid XML", "", "nem egyedi számlasorszám", "" }, messages.Select(m => (string)m["HibaKod"]));
            Assert.True(info.AnyMessages);

            // With no status assigned, the text is the one for an unknown status.
            Assert.Equal("Ismeretlen", info.GetNavStatusText());
            info.Status = InvoiceStatusTypeExtended.DoneWithErrors;
            Assert.Equal("Sikeres, megjegyzésekkel", info.GetNavStatusText());
            info.Status = InvoiceStatusTypeExtended.CommunicationError;
            Assert.Equal("Hiba", info.GetNavStatusText());
        }

        [Fact]
        public void ErrorEventNamesTheInvoicesOfManageRequestsOnly()
        {
            var invoices = new ManageInvoiceRequest();
            invoices.InvoiceOperations.InvoiceOperation.Add(new InvoiceOperationType { Index = 1, InvoiceNumber = "SZ-1" });
            invoices.InvoiceOperations.InvoiceOperation.Add(new InvoiceOperationType { Index = 2, InvoiceNumber = "SZ-2" });
            var annulments = new ManageAnnulmentRequest();
            annulments.AnnulmentOperations.Add(new AnnulmentOperationType { Index = 1, InvoiceNumber = "SZ-0" });

            // Invoice numbers come from manage requests in operation order, for both argument
            // types; any other request gives an empty list rather than null.
            Assert.Equal(new[] { "SZ-1", "SZ-2" }, new NavErrorEventArgs(invoices, InvoiceStatusTypeExtended.CommunicationError, "x").InvoiceNumbers);
            Assert.Equal(new[] { "SZ-0" }, new ProtocolErrorEventArgs(annulments, InvoiceStatusTypeExtended.CommunicationError, "x").InvoiceNumbers);
            Assert.Empty(new NavErrorEventArgs(new TokenExchangeRequest(), InvoiceStatusTypeExtended.CommunicationError, "x").InvoiceNumbers);
        }
    }
}
