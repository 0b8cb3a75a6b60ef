using NAV.Online.Szamla.Model.v3.API;
using System.Collections.Generic;

namespace NAV.Online.Szamla.CLI
{
    /// <summary>
    /// Bound from configuration by Program through config.Get&lt;Settings&gt;(), so property names
    /// double as the keys in navonline.json and on the command line.
    /// </summary>
    public class Settings : ISettings
    {
        #region ISettings implementation

        /// <summary>
        /// A teszthez használt technikai user login neve
        /// </summary>
        public string TesztFelhasznalo { get; set; }
        /// <summary>
        ///  A teszthez használt technikai user login jelszava kivonata hexadecimális formátumúan karakterláncként
        /// </summary>
        public string TesztJelszo { get; set; }
        /// <summary>
        /// A teszthez használt aláírókulcs
        /// </summary>
        public string TesztAlairoKulcs { get; set; }
        /// <summary>
        /// A teszthez használt Cserekulcs
        /// </summary>
        public string TesztCsereKulcs { get; set; }
        /// <summary>
        /// A technikai user login neve
        /// </summary>
        public string Felhasznalo { get; set; }
        /// <summary>
        /// A technikai user login jelszava kivonata hexadecimális formátumúan karakterláncként
        /// </summary>
        public string Jelszo { get; set; }
        /// <summary>
        /// Aláírókulcs
        /// </summary>
        public string AlairoKulcs { get; set; }
        /// <summary>
        /// Cserekulcs
        /// </summary>
        public string CsereKulcs { get; set; }
        /// <summary>
        /// Szoftver azonosítója
        /// </summary>
        public string SoftwareId { get; set; }
        /// <summary>
        /// Szoftver fejlesztésének módja
        /// </summary>
        public SoftwareOperationType SoftwareMode { get; set; }
        /// <summary>
        /// Szoftver fejlesztőjének adószáma
        /// </summary>
        public string SoftwareAdoszam { get; set; }
        /// <summary>
        /// Szoftver elnevezése
        /// </summary>
        public string SoftwareNev { get; set; }
        /// <summary>
        /// Szoftver fejlesztőjének e-mail címe
        /// </summary>
        public string SoftwareContact { get; set; }
        /// <summary>
        /// Szoftver fejlesztőjének neve
        /// </summary>
        public string SoftwareFejleszto { get; set; }
        /// <summary>
        /// Szoftver fejlesztőjének országkódja (ISO 3166-1 alpha-2)
        /// </summary>
        public string SoftwareOrszagKod { get; set; }
        /// <summary>
        /// Szoftver verziója
        /// </summary>
        public string SoftwareVerzio { get; set; }


        /// <summary>
        /// Egy kérelemben max ennyi számla küldhető be
        /// </summary>
        public int SzamlaPerKerelem { get; set; }

        #endregion

        /// <summary>
        /// Működési mód
        /// </summary>
        public Mode Mukodes { get; set; }

        #region Üzemeltető adatai
        /// <summary>
        /// Adószám 8 hosszú számsorozat, nem a formázott név, csak a szám!
        /// </summary>
        public string Adoszam { get; set; }
        /// <summary>
        /// Üzemeltető neve
        /// </summary>
        public string Nev { get; set; }
        #endregion

        /// <summary>
        /// [Opcionális] A NAV szolgáltatás alap URL-je; ha meg van adva, a <see cref="Mukodes"/> szerinti helyett ide mennek a kérések
        /// </summary>
        public string NavUrl { get; set; }

        /// <summary>
        /// A kötelező beállítások ellenőrzése
        /// </summary>
        /// <returns>A talált hibák üzenetei</returns>
        public string[] Ellenorzes()
        {
            // Collects every problem instead of stopping at the first. An empty array means the
            // settings passed. Only the production credentials are checked here; the Teszt*
            // values, Mukodes, SoftwareMode and NavUrl are not.
            var result = new List<string>();

            if (string.IsNullOrEmpty(AlairoKulcs))
            {
                result.Add("Az aláírókulcs nincs beállítva!");
            }

            if (string.IsNullOrEmpty(CsereKulcs))
            {
                result.Add("A cserekulcs nincs beállítva!");
            }

            if (string.IsNullOrEmpty(Felhasznalo)) {
                result.Add("A felhasználó nincs beállítva!");
            }

            if (string.IsNullOrEmpty(Jelszo)) {
                result.Add("A jelszó nincs beállítva!");
            }
            else if (Jelszo.Length != 128)
            {
                result.Add("A technikai felhasználó jelszava valószínűleg nem Sha512 kódolt!");
            }

            // GetUserHeader takes Substring(0, 8) of this value, so this check keeps that call
            // from throwing.
            if (string.IsNullOrEmpty(Adoszam) || Adoszam.Length != 8) {
                result.Add("Az adószám valószínűleg érvénytelen (hossz <> 8)!");
            }

            // Only the length is checked: exactly 18 characters.
            if (string.IsNullOrEmpty(SoftwareId) || SoftwareId.Length != 18) {
                result.Add("A SoftwareId valószínűleg érvénytelen (hossz <> 18)!");
            }

            if (string.IsNullOrEmpty(SoftwareAdoszam)) {
                result.Add("A fejlesztő adószáma nincs beállítva!");
            }

            if (string.IsNullOrEmpty(SoftwareContact)) {
                result.Add("A fejlesztő emailcíme nincs beállítva!");
            }

            if (string.IsNullOrEmpty(SoftwareFejleszto)) {
                result.Add("A fejlesztő neve nincs beállítva!");
            }

            if (string.IsNullOrEmpty(SoftwareNev)) {
                result.Add("A szoftver neve nincs beállítva!");
            }

            if (string.IsNullOrEmpty(SoftwareOrszagKod)) {
                result.Add("A fejlesztő országkódja nincs beállítva!");
            }

            if (string.IsNullOrEmpty(SoftwareVerzio)) {
                result.Add("A szoftver verzió nincs beállítva!");
            }

            // Only zero counts as unset, which is also what an int gets when the key is missing
            // from the configuration.
            if (SzamlaPerKerelem == 0) {
                result.Add("Az egy üzenetben beküldhető maximális elemek száma nincs beállítva!");
            }

            if (string.IsNullOrEmpty(Nev)) {
                result.Add("Az üzemeltető neve nincs beállítva!");
            }

            return result.ToArray();
        }
    }
}
