/*
 * Provides a fully populated Settings object for tests. The test and production fields carry
 * identical user, password hash, signing key and exchange key values, and Mode.Teszt is selected.
 * The password fields use PasswordHash, which matches the technical user defined in the stub's
 * navstub.json.
 */
using NAV.Online.Szamla.CLI;
using NAV.Online.Szamla.Model.v3.API;

namespace NAVOnlineSzamla.Tests
{
    /// <summary>
    /// Complete is expression-bodied and builds a new Settings on every call. A test can therefore
    /// change its own instance without affecting the settings other tests receive.
    /// </summary>
    static class TestSettings
    {
        /// <summary>
        /// A NAV helyettesítő (stubs/NavOnlineSzamlaStub/navstub.json) technikai felhasználójának jelszókivonata
        /// </summary>
        public const string PasswordHash = "A4284D8C00B9DE68AA03C542CEBD11FC226B6C372DDED343B3C21ABD43C82559FB5F1DF1727DC3EB85EC4E068AEB42E77BE2C98D97616B47C244691E16A829B8";

        /// <summary>
        /// Minden kötelező beállítás kitöltve, teszt módban
        /// </summary>
        public static Settings Complete() => new Settings
        {
            TesztFelhasznalo = "tesztuser01",
            TesztJelszo = PasswordHash,
            TesztAlairoKulcs = "ce-8f5e-215119fa7dd621DLMRHRLH2S",
            TesztCsereKulcs = "FEDCBA9876543210",
            Felhasznalo = "tesztuser01",
            Jelszo = PasswordHash,
            AlairoKulcs = "ce-8f5e-215119fa7dd621DLMRHRLH2S",
            CsereKulcs = "FEDCBA9876543210",
            SoftwareId = "HU12345678-0000001",
            SoftwareMode = SoftwareOperationType.LOCAL_SOFTWARE,
            SoftwareAdoszam = "12345678",
            SoftwareNev = "NAVOnlineSzamlaCLI",
            SoftwareContact = "fejleszto@example.hu",
            SoftwareFejleszto = "Fejlesztő Kft.",
            SoftwareOrszagKod = "HU",
            SoftwareVerzio = "1.0",
            SzamlaPerKerelem = 2,
            Mukodes = Mode.Teszt,
            Adoszam = "12345678",
            Nev = "Üzemeltető Kft."
        };
    }
}
