/*
 * Declares one mutable settings contract: two parallel groups of four strings (the Teszt-prefixed
 * group and an unprefixed group), software identity fields, a Mode choice and a URL, plus
 * Ellenorzes returning a string array.
 */
using NAV.Online.Szamla.Model.v3.API;

namespace NAV.Online.Szamla.CLI
{
	public interface ISettings
	{
		string TesztFelhasznalo { get; set; }
		string TesztJelszo { get; set; }
		string TesztAlairoKulcs { get; set; }
		string TesztCsereKulcs { get; set; }
		string Felhasznalo { get; set; }
		string Jelszo { get; set; }
		string AlairoKulcs { get; set; }
		string CsereKulcs { get; set; }
		string SoftwareId { get; set; }
		SoftwareOperationType SoftwareMode { get; set; }
		string SoftwareAdoszam { get; set; }
		string SoftwareNev { get; set; }
		string SoftwareContact { get; set; }
		string SoftwareFejleszto { get; set; }
		string SoftwareOrszagKod { get; set; }
		string SoftwareVerzio { get; set; }
		int SzamlaPerKerelem { get; set; }
		Mode Mukodes { get; set; }
		string Adoszam { get; set; }
		string Nev { get; set; }
		string NavUrl { get; set; }

		string[] Ellenorzes();
	}

	/// <summary>
	/// Teszt is the first member, so an unset Mode defaults to Teszt.
	/// </summary>
	public enum Mode { Teszt, Eles }
}
