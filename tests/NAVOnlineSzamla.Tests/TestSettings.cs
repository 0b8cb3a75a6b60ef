using NAV.Online.Szamla.CLI;
using NAV.Online.Szamla.Model.v3.API;

namespace NAVOnlineSzamla.Tests
{
    static class TestSettings
    {
        /// <summary>
        /// Minden kötelező beállítás kitöltve, teszt módban
        /// </summary>
        public static Settings Complete() => new Settings
        {
            TesztFelhasznalo = "tesztuser01",
            TesztJelszo = new string('A', 128),
            TesztAlairoKulcs = "ce-8f5e-215119fa7dd621DLMRHRLH2S",
            TesztCsereKulcs = "FEDCBA9876543210",
            Felhasznalo = "tesztuser01",
            Jelszo = new string('A', 128),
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
