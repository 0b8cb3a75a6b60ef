/*
 * Collects the validation results returned for one submitted invoice and turns them into
 * display-ready text. The internal AddMessage overloads append entries to two lists, one for
 * technical results and one for business results. When Messages is read, it walks both lists,
 * looks up each entry's error code in one of two fixed tables, and yields one JSON string per
 * entry. Each string holds the entry's message plus a description and remedy text from the table.
 * Status is assigned by assembly code, and GetNavStatusText maps it to a fixed label. The lists
 * are enumerated live, so all AddMessage calls should finish before Messages is consumed.
 */
using System.Collections.Generic;
using System.Linq;
using NAV.Common;
using NAV.Online.Szamla.Model.v3.API;

namespace NAV.Online.Szamla.CLI
{
    /// <summary>
    /// Holds the state for one invoice: the number, transaction id and index given at construction,
    /// the processing status, and the validation entries gathered for it. Both code tables are
    /// instance fields, so each new InvoiceInfo builds its own copy of every table entry and
    /// nothing is shared between instances. The class has no locking, and List is not safe for
    /// concurrent use, so one thread must not append entries while another reads Messages.
    /// </summary>
    public sealed class InvoiceInfo
    {
        /// <summary>
        /// Technical validation entries in the order AddMessage received them. The field is typed
        /// as ICollection but backed by a List, so insertion order is kept, and Messages emits
        /// entries in that order. Nothing removes duplicates: adding the same entry twice produces
        /// two identical JSON lines.
        /// </summary>
        private readonly ICollection<TechnicalValidationResultType>
            _technicalValidationMessages = new List<TechnicalValidationResultType>();

        /// <summary>
        /// Business validation entries, also in arrival order. Messages emits all of these only
        /// after every technical entry, whatever order the two AddMessage overloads were called in.
        /// For example, adding business B1, then technical T1, then business B2 yields the lines
        /// for T1, B1, B2 in that order.
        /// </summary>
        private readonly ICollection<BusinessValidationResultType>
            _businessValidationMessages = new List<BusinessValidationResultType>();

        /// <summary>
        /// Lookup table for technical validation codes. The key is the code string exactly as it
        /// arrives in ValidationErrorCode. The first tuple element becomes HibaKod in the output
        /// and the second becomes MegoldasJavaslat. The default comparer is ordinal and
        /// case-sensitive, so a code in different letter case finds nothing and yields empty
        /// fields. The collection initializer calls Add, so a repeated key would throw
        /// ArgumentException as soon as any InvoiceInfo is constructed. The declared tuple element
        /// names are not part of the runtime type, so the unnamed (string, string) initializer
        /// converts, and Messages deconstructs the pair by position.
        /// </summary>
        private readonly Dictionary<string, (string hibakod, string megoldas)>
            _technicalErrors = new Dictionary<string, (string, string)>
            {
                {
                    "SCHEMA_VIOLATION",
                    (
                        "nem séma-valid XML",
                        "A dekódolt - válaszban felsorolt - elemei sértik az invoiceData.xsd megkötéseit, javítani kell."
                    )
                },
                {
                    "DUPLICATE_IN_REQUEST",
                    (
                        "az adatszolgáltatásban többször szerepel ugyan az a számlaszám",
                        "Minden számlaműveletnél használt hibakód (CREATE, MODIFY, STORNO és ANNUL), akkor kerül visszaadásra,"
                        + " ha azadatszolgáltatásban többször szerepel ugyan az a számlaszám."
                        + "A szerver az adatszolgáltatásban egynél többször feltüntetett számlák feldolgozását mérlegelés nélkül, egységesen elutasítja,"
                        + " javítani kell."
                    )
                },
                {
                    "COMPRESSION_TOLERANCE_EXCEEDED",
                    (
                        "a tömörített számla eredeti mérete túl nagy",
                        "Az adatszolgáltatásban szereplő tömörített számla eredeti mérete meghaladja az engedélyezett méretkorlátot."
                    )
                },
                {
                    "DECOMPRESSION_ERROR",
                    (
                        "hiba a kitömörítés közben",
                        "A számla nem kitömöríthető. Vagy a tömörítési metódus hibás, vagy a compressedContent tag értéke és a számla"
                        + " tömörítése nincs egymással szinkronban. (nem tömörített számla, miközben compressedContent = true)"
                        + " Ha a számla tömörített, de eközben compressedContent = false, úgy séma validációs hiba kerül visszaadásra"
                        + " az aszinkron feldolgozás eredményeként."
                    )
                },
                {
                    "CREATE_WITH_BATCH_INVOICE_FOUND",
                    (
                        "kötegelt módosítás CREATE operációval került beküldésre",
                        "A rendszernek kötegelt módosítás (batchInvoice) csak MODIFY vagy STORNO invoiceOperation értékkel küldhető be"
                        + " CREATE értékkel nem, javítani kell."
                    )
                },
                {
                    "MULTIPLE_INDICES_WITH_BATCH_INVOICE_FOUND",
                    (
                        "kötegelt módosítás (is) található a kérésben, azonban a kérés egynél több indexet tartalmaz",
                        "A rendszernek kötegelt módosítás (batchInvoice) csak 1 indexes /manageInvoice kérésben küldhető be, javítani kell."
                    )
                },
                {
                    "DUPLICATE_IN_INVOICE_REFERENCE",
                    (
                        "az adatszolgáltatásban többször szerepel ugyan az a számlaszám hivatkozás és a módosítás sorrendjét leíró pár",
                        "Az adatszolgáltatáson belül az invoiceReference és a modificationIndex"
                        + " értékeknek együtt egyedinek kell lennie, javítani kell."
                    )
                },
                {
                    "BATCH_INDEX_NOT_SEQUENTIAL",
                    (
                        "kötegelt módosítás belső indexe nem sorfolytonos",
                        "Kötegelt módosítás (batchInvoice) esetén a batchIndex értéknek 1-től kezdődően"
                        + " monoton növekvőnek kell lennie, ahogyan az API XML indexnél is, javítani kell."
                    )
                },
                {
                    "BATCH_INVOICE_CARDINALITY_ERROR",
                    (
                        "kötegelt módosításnak legalább 2 módosító okiratot kell tartalmaznia",
                        "Kötegelt módosítás (batchInvoice) esetén legalább 2 batchIndex szükséges a belső tartalomban, javítani kell."
                    )
                },
                {
                    "DUPLICATE_INVOICE_LINE_CREATION",
                    (
                        "ugyanazzal a sorszámmal egy sor többször van hozzáadva a számlához",
                        "Tételsort ugyanolyan sorszámmal nem lehet többször hozzáadni egy számlához, javítani kell."
                    )
                }
            };

        /// <summary>
        /// Lookup table for business validation codes, shaped like the technical table: the key is
        /// the code, the first element is emitted as HibaKod and the second as MegoldasJavaslat.
        /// Messages consults it only for entries whose result code is ERROR. An entry with any
        /// other result code gets empty fields even when its code string is listed here. Several
        /// texts embed \r\n pairs and some lines carry leading spaces; the JSON serializer writes
        /// the breaks as escaped \r and \n sequences, and the spaces survive unchanged. Keys must
        /// stay unique, as in the technical table, or construction throws.
        /// </summary>
        private readonly Dictionary<string, (string hibakod, string megoldas)>
            _businessErrors = new Dictionary<string, (string, string)>
            {
                {
                    "SUPPLIER_TAX_NUMBER_MISMATCH",
                    (
                        "az eladó adószáma eltér a kérésben szereplő adószámtól",
                        "A számla eladójának adószáma eltér az API XML-ben szereplő authentikált adószámtól, javítani kell."
                    )
                },
                {
                    "INVOICE_NUMBER_NOT_UNIQUE",
                    (
                        "nem egyedi számlasorszám",
                        "Az invoiceNumber mezőben szereplő számlasorszámon az adózó már teljesített adatszolgáltatást."
                        + " A számlasorszámnak adózónként egyedinek kell lennie! Ebbe nem számítanak bele a technikailag"
                        + " érvénytelenített számlák, de csak akkor, ha a technikai érvénytelenítést az adózó már jóváhagyta!"
                    )
                },
                {
                    "LINE_NUMBER_NOT_SEQUENTIAL",
                    (
                        "nem sorfolytonos számozás az invoiceLines listaelemen belül",
                        "Az invoiceLines listaelem alatt lévő lineNumber elemeknek sorfolytonosan emelkedőnek kell lenniük."
                        + " Ellenőrizni kell, hogy a kérésben nincs helytelen sorrendű, hézagos, vagy 1 - nél többször előforduló lineNumber."
                    )
                },
                {
                    "INVOICE_LINE_MISSING",
                    (
                        "a számla nem tartalmaz tételt",
                        "Alapszámláról nem szolgáltatható adat számlatétel nélkül, javítani kell."
                    )
                },
                {
                    "INVALID_INVOICE_REFERENCE",
                    (
                        "hibás a számlahivatkozás módosítás vagy érvénytelenítés esetén",
                        "A módosítás vagy érvénytelenítés által hivatkozott számla nem található meg az adózó alapszámlái"
                        + " (ahol invoiceOperation = CREATE) között a rendszerben, és a kérésben nem jelölték, hogy a módosításhoz"
                        + " nem tartozik korábbi adatszolgáltatás(invoiceReference - ben a modifyWithoutMaster tag értéke false)."
                        + "Javítani kell a hivatkozott számlasorszámot, vagy a modifyWithoutMaster taget true értékkel kell beküldeni"
                    )
                },
                {
                    "INVOICE_TYPE_MISMATCH",
                    (
                        "a módosításban/érvénytelenítésben jelölt számla típusa eltér az alapszámla típusától",
                        "A modifyWithoutMaster false értéke esetén a módosítás vagy érvénytelenítés által hivatkozott számla típusa"
                        + " (invoiceCategory) nem egyezik meg a módosító okiratban közölt számla típussal(invoiceCategory),"
                        + " javítani kell."
                    )
                },
                {
                    "INVOICE_LINE_ALREADY_EXISTS",
                    (
                        "a megadott sorszámmal már létezik tétel a számlaláncban",
                        "Az adatszolgáltatásban lévő lineModificationReference elemben olyan sorszám (lineNumberReference)"
                        + " van megadva, mint létrehozandó új sor(lineOperation = CREATE), ami már létezik a számlalánc egy korábbi számlaadatszolgáltatásában."
                        + "Vagy a lineNumberReference vagy a lineOperation hibás, javítani kell."
                    )
                },
                {
                    "INVALID_ANNULMENT_REFERENCE",
                    (
                        "hibás a számla hivatkozás technikaiérvénytelenítés esetén",
                        "A technikai érvénytelenítés olyan számlasorszámra hivatkozik az annulmentReference-ben, mely az adózó"
                        + " számlái között nem található meg a rendszerben.Ellenőrizni kell a hivatkozott számlasorszámot."
                    )
                },
                {
                    "ANNULMENT_IN_PROGRESS",
                    (
                        "technikai érvénytelenítés van folyamatban",
                        "A hibakód két esetben jelentkezhet. Az első, ha olyan számlára érkezik ismételten"
                        + " technikai érvénytelenítés, amire már van jóváhagyásra váró technikai érvénytelenítés folyamatban."
                        + "A másik, ha olyan alapszámlához érkezik új módosító vagy stornó számla, amire már van jóváhagyásra váró technikai érvénytelenítés folyamatban."
                        + "A technikai érvénytelenítés jóváhagyása / elutasítása az Online Számla felületén végezhető el,"
                        + " mindkét esetben meg kell várni az érvénytelenítési kérés elbírálását."
                    )
                },
                {
                    "CUSTOMER_NOT_ASSIGNED",
                    (
                        "a vevő adószáma nincs a technikai felhasználóhoz rendelve",
                        "Ha az adatszolgáltatást teljesítő technikai felhasználót a bejelentő elsődleges"
                        + " technikai felhasználója egy bizonyos vevői körre korlátozta, akkor a technikai"
                        + " felhasználó csak a korlátozásban szereplő vevők nevére(adószámára) állíthat ki számlaadat - szolgáltatást."
                        + "A hibakód akkor kerül visszaadásra, ha az adatszolgáltatásban nem engedélyezett vevői adószám szerepel,"
                        + " vagy a vevő adószáma üres."
                    )
                },
                {
                    "REQUEST_VERSION_REFERENCE_ERROR",
                    (
                        "a számla vagy számlalánc magasabb verziószámú, mint a kérés requestVersion értéke",
                        "A számlalánchoz módosító vagy stornó számlát fűzni csak az alapszámla requestVersion"
                        + " értékével megegyező vagy attól nagyobb verzióval lehet.Hasonlóképp, számlát vagy számlaláncot"
                        + " technikailag érvényteleníteni szintén csak az alapszámla requestVersion értékével megegyező vagy"
                        + " attól nagyobb verzióval lehet.Ha a számlalánc kevert, akkor az abban szereplő legalacsonyabb"
                        + " verzió értéke számít.Javítani kell a kérésben a requestVersion értékét."
                    )
                },
                {
                    "LINE_NUMBER_REFERENCE_NOT_UNIQUE",
                    (
                        "a lineNumberReference számlaszinten nem egyedi",
                        "Módosító vagy stornó számlában számlasor megadásakor a lineNumberReference elemnek"
                        + " számlaszinten egyedinek kell lennie.Ha adott számlasor többször változik, a változást"
                        + " egy soron belül, egyesítve kell közölni.Javítani kell az adatszolgáltatást."
                    )
                },
                {
                    "MANDATORY_LINE_CONTENT_MISSING",
                    (
                        "számlasor kötelező tartalmi eleme hiányzik",
                        "Ha a lineExpressionIndicator tag értéke true, akkor a számlasorban"
                        + " az alábbi tagek mindegyikének megadása kötelező:\r\n"
                        + "- termék vagy szolgáltatás megnevezése\r\n"
                        + "- mennyiség\r\n"
                        + "- mennyiségi egység\r\n"
                        + "- egységár\r\n"
                        + "Ha a lineExpressionIndicator tag értéke false, akkor a számlasorban csak a "
                        + "termék vagy szolgáltatás megnevezésének\r\n"
                        + "megadása kötelező. Javítani kell az adatszolgáltatást."
                    )
                },
                {
                    "INVALID_VAT_DATA",
                    (
                        "érvénytelen áfakulcs vagy áfatartalom",
                        "A rendszer validációval kényszeríti az elévülési időn belül lévő "
                        + "áfakulcsok vagy tartalmak helyes megadását. Normál és\r\n"
                        + "gyűjtőszámla esetén csak:\r\n"
                        + "- 0.05\r\n"
                        + "- 0.07\r\n"
                        + "- 0.12\r\n"
                        + "- 0.18\r\n"
                        + "- 0.2\r\n"
                        + "- 0.25\r\n"
                        + "- 0.27\r\n"
                        + "egyszerűsített számla esetén pedig csak:\r\n"
                        + "- 0.0476\r\n"
                        + "- 0.1525\r\n"
                        + "- 0.1667\r\n"
                        + "- 0.2\r\n"
                        + "- 0.2126\r\n"
                        + "értékek adhatók meg mind a számlasorban, mind a számlaösszesítőkben. "
                        + "Javítani kell az adatszolgáltatást.\r\n"
                    )
                },
                {
                    "MULTIPLE_INVOICES_FOUND",
                    (
                        "a hivatkozott alapszámla egynél többször szerepel érvényesként a rendszerben",
                        "A hivatkozott alapszámlára technikai érvénytelenítést kell jóváhagyni, majd az"
                        + " adatszolgáltatást megismételni a helyes adatokkal.Az alapszámla feldolgozását "
                        + "követően a módosító vagy stornó adatszolgáltatás újból beküldhető."
                    )
                },
                {
                    "MODIFICATION_INDEX_NOT_UNIQUE",
                    (
                        "a módosítás sorszáma nem egyedi",
                        "A hivatkozott számla módosításáról megadott modificationIndex értékkel már "
                        + "szolgáltattak adatot. Ellenőrizni kell az adatszolgáltatás tartalmát."
                    )
                },
                {
                    "CUSTOMER_INFO_MISSING",
                    (
                        "hiányoznak a vevő adatai ",
                        "Számláról (CREATE) szóló adatszolgáltatás esetén a customerInfo csomópont képzése "
                        + "kötelező, javítani kell."
                    )
                },
                {
                    "INVOICE_REFERENCE_EXPECTED",
                    (
                        "a módosító okirat adatai hiányoznak ",
                        "Módosításról (MODIFY) vagy érvénytelenítésről (STORNO) szóló adatszolgáltatás esetén "
                        + "a módosítás adatait leíró invoiceReference csomópont képzése kötelező, javítani kell."
                    )
                },
                {
                    "INVOICE_REFERENCE_NOT_EXPECTED",
                    (
                        "a módosító okirat adatait nem szabad feltüntetni",
                        "Számláról (CREATE) szóló adatszolgáltatás esetén a belső tartalomban az"
                        + " invoiceReference csomópont nem szerepelhet,javítani kell."
                    )
                },
                {
                    "MODIFY_WITHOUT_MASTER_MISMATCH",
                    (
                        "előzmény nélkülinek jelölt módosítás előzményes",
                        "Módosító okiratról szóló adatszolgálatásban a módosítás előzmény nélkülinek"
                        + " volt jelölve (modifyWithoutMaster = true) de a hivatkozott számla ennek ellenére"
                        + " érvényesként szerepel a rendszerben.Ellenőrizni kell az adatszolgáltatás tartalmát"
                        + "(a fordított esetet az INVALID_INVOICE_REFERENCE foglalja magában)."
                    )
                },
                {
                    "LINE_MODIFICATION_EXPECTED",
                    (
                        "számlasor módosítási adatai hiányoznak",
                        "Módosításról (MODIFY) vagy érvénytelenítésről (STORNO) szóló adatszolgáltatás esetén"
                        + " a számlasorokban kötelező a lineModificationReference csomópont szerepeltetése, javítani kell."
                    )
                },
                {
                    "LINE_MODIFICATION_NOT_EXPECTED",
                    (
                        "számlasor módosítási adatait nem szabad feltüntetni",
                        "Számláról (CREATE) szóló adatszolgáltatás esetén a belső tartalom számlasoraiban a"
                        + " lineModificationReference csomópont nem szerepelhet, javítani kell."
                    )
                },
                {
                    "CUSTOMER_NOT_IDENTICAL",
                    (
                        "kötegelt módosításról szóló adatszolgáltatásban a vevő adatai nem  azonosak",
                        "Kötegelt módosítás (batchInvoice) esetén, ahol a vevő adószáma meg van adva,"
                        + " akkor annak minden batchIndex alatt azonos értékűnek kell lennie, javítani kell."
                    )
                },
                {
                    "CUSTOMER_DATA_NOT_EXPECTED",
                    (
                        "magánszemély vevő adatait nem szabad feltüntetni",
                        "Ha a vevő magánszemély (customerVatStatus = PRIVATE_PERSON), akkor a vevői adatok közül az alábbi csomópontok\r\n"
                        + "nem lehetnek kitöltve:\r\n"
                        + "- customerVatData\r\n"
                        + "- customerName\r\n"
                        + "- customerAddress"
                    )
                },
                {
                    "CUSTOMER_DATA_EXPECTED",
                    (
                        "nem magánszemély vevő adatainak megadása kötelező",
                        "Ha a vevő nem magánszemély (customerVatStatus != PRIVATE_PERSON), akkor a vevői adatok közül az alábbi\r\n        csomópontok kitöltése kötelező:\r\n        -customerName\r\n        - customerAddress"
                    )
                },
                {
                    "ELECTRONIC_INVOICE_HASH_EXPECTED",
                    (
                        "elektronikus számla hash-értékének megadása kötelező",
                        "Ha a completenessIndicator (az adatszolgáltatás maga az elektronikus számla) jelölő "
                        + "értéke true, akkor az electronicInvoiceHash megadása kötelező."
                    )
                },
                {
                    "INVALID_INVOICE_HASH_CRYPTO",
                    (
                        "érvénytelen hash-képző algoritmus ",
                        "Ha a completenessIndicator (az adatszolgáltatás maga az elektronikus számla) jelölő értéke true, akkor"
                        + " az electronicInvoiceHash cryptoType hash képző algoritmus attribútum értéke csak SHA3 - 512 lehet. Ha"
                        + " a completenessIndicator jelölő értéke false, akkor az electronicInvoiceHash cryptoType hash - képző"
                        + " algoritmus attribútum lehetséges értékei: SHA - 256, SHA3 - 512"
                    )
                },
                {
                    "INVALID_INVOICE_HASH",
                    (
                        "érvénytelen hash-érték",
                        "Ha a completenessIndicator (az adatszolgáltatás maga az elektronikus számla) jelölő értéke true, akkor"
                        + " az electronicInvoiceHash értéke meg kell, hogy egyezzen az invoiceData csomópont BASE64 "
                        + "enkódolt értékének(a megadott algoritmussal számolt) nagybetűs hash értékével."
                    )
                },
                {
                    "INVOICE_APPEARANCE_MISMATCH",
                    (
                        "nem elektronikus megjelenésű számla adatszolgáltatása nem lehet elektronikus számlaként elfogadott",
                        "Ha a completenessIndicator (az adatszolgáltatás maga az elektronikus számla) jelölő"
                        + " értéke true, akkor a számla megjelenési formája(invoiceAppearance) csak ELECTRONIC lehet. "
                    )
                },
                {
                    "ELECTRONIC_INVOICE_ANNULMENT_NOT_ALLOWED",
                    (
                        "elektronikus számlaként elfogadott adatszolgáltatás nem technikai érvényteleníthető",
                        "Ha technikai érvénytelenítés beküldésnél a hivatkozott számlánál"
                        + " a completenessIndicator (az adatszolgáltatás maga az elektronikus számla) jelölő értéke"
                        + " true, akkor a számla nem technikai érvényteleníthető."
                    )
                },
                {
                    "INVALID_LINE_VAT_EXEMPTION_CODE",
                    (
                        "érvénytelen adómentességi kód (tétel) ",
                        "Az összes számlatípusnál tétel szinten (lineAmountsNormal, lineAmountsSimplified) is megadható adómentesség jelölése,\r\n"
                        + "vatExemption néven. Ez a 3.0 verziótól kezdve alábontásra került egy kód (case) és leírás (reason) mezőkre.\r\n"
                        + "A case értékre jelenleg az alábbi értékek elfogadottak (csak nagybetűvel megadva):\r\n"
                        + "- AAM (Jelentése: alanyi adómentes)\r\n"
                        + "- TAM (Jelentése: „tárgyi adómentes” ill. a tevékenység közérdekű vagy speciális jellegére tekintettel adómentes)\r\n"
                        + "- KBAET (Jelentése: adómentes Közösségen belüli termékértékesítés, új közlekedési eszköz nélkül)\r\n"
                        + "- KBAUK (Jelentés: adómentes Közösségen belüli új közlekedési eszköz értékesítés)\r\n"
                        + "- EAM (Jelentése: adómentes termékértékesítés a Közösség területén kívülre (termékexport harmadik országba)\r\n"
                        + "- NAM (Jelentése: egyéb nemzetközi ügyletekhez kapcsolódó jogcímen megállapított adómentesség)\r\n"
                        + "- UNKNOWN (Csak MODIFY és STORNO számlánál elfogadott, ha az előzmény nélküli (modifyWithoutMaster =\r\n"
                        + "true VAGY a hivatkozott számla verziója 3.0-nál kisebb)\r\n"
                    )
                },
                {
                    "INVALID_SUMMARY_VAT_EXEMPTION_CODE",
                    (
                        "érvénytelen adómentességi kód (összesítő) ",
                        "Az összes számlatípusnál összesítő szinten (summaryNormal, summarySimplified) is megadható adómentesség jelölése,\r\n"
                        + "vatExemption néven. Ez a 3.0 verziótól kezdve alábontásra került egy kód (case) és leírás (reason) mezőkre.\r\n"
                        + "A case értékre jelenleg az alábbi értékek elfogadottak (csak nagybetűvel megadva):\r\n"
                        + "- AAM (Jelentése: alanyi adómentes)\r\n"
                        + "- TAM (Jelentése: „tárgyi adómentes” ill. a tevékenység közérdekű vagy speciális jellegére figyelemmel\r\n"
                        + "adómentes)\r\n"
                        + "- KBAET (Jelentése: adómentes Közösségen belüli termékértékesítés, új közlekedési eszköz nélkül)\r\n"
                        + "- KBAUK (Jelentés: adómentes Közösségen belüli új közlekedési eszköz értékesítés)\r\n"
                        + "- EAM (Jelentése: adómentes termékértékesítés a Közösség területén kívülre (termékexport harmadik országba)\r\n"
                        + "- NAM (Jelentése: egyéb nemzetközi ügyletekhez kapcsolódó jogcímen megállapított adómentesség)\r\n"
                        + "- UNKNOWN (Csak MODIFY és STORNO számlánál elfogadott, ha az előzmény nélküli (modifyWithoutMaster =\r\n"
                        + "true VAGY a hivatkozott számla verziója 3.0-nál kisebb)"
                    )
                },
                {
                    "INVALID_LINE_VAT_OUT_OF_SCOPE_CODE",
                    (
                        "érvénytelen Áfa törvény hatályán kívüliséget jelölő kód(tétel)",
                        "Az összes számlatípusnál tétel szinten (lineAmountsNormal, lineAmountsSimplified) is megadható Áfa törvény hatályán\r\n"
                        + "kívüliség jelölése, vatOutOfScope néven. Ez a 3.0 verziótól kezdve alábontásra került egy kód (case) és leírás (reason)\r\n"
                        + "mezőkre.\r\n"
                        + "A case értékre jelenleg az alábbi értékek elfogadottak (csak nagybetűvel megadva):\r\n"
                        + "- ATK (Jelentése: áfa tárgyi hatályán kívül)\r\n"
                        + "- EUFAD37 (Jelentése: Áfa tv. 37. §-a alapján másik tagállamban teljesített, fordítottan adózó ügylet)\r\n"
                        + "- EUFADE (Jelentése: másik tagállamban teljesített, nem az Áfa tv. 37. §-a alá tartozó, fordítottan adózó ügylet)\r\n"
                        + "- EUE (Jelentése: másik tagállamban teljesített, nem fordítottan adózó ügylet)\r\n"
                        + "- HO (Jelentése: harmadik országban teljesített ügylet)\r\n"
                        + "- UNKNOWN (Csak MODIFY és STORNO számlánál elfogadott, ha az előzmény nélküli (modifyWithoutMaster =\r\n"
                        + "true VAGY a hivatkozott számla verziója 3.0-nál kisebb)\r\n"
                    )
                },
                {
                    "INVALID_SUMMARY_VAT_OUT_OF_SCOPE_CODE",
                    (
                        "érvénytelen Áfa törvény hatályán kívüliséget jelölő kód(összesítő)",
                        "Az összes számlatípusnál összesítő szinten (summaryNormal, summarySimplified) is megadható Áfa törvény hatályán\r\n"
                        + "kívüliség jelölése, vatOutOfScope néven. Ez a 3.0 verziótól kezdve alábontásra került egy kód (case) és leírás (reason)\r\n"
                        + "mezőkre.\r\n"
                        + "A case értékre jelenleg az alábbi értékek elfogadottak (csak nagybetűvel megadva):\r\n"
                        + "- ATK (Jelentése: áfa tárgyi hatályán kívül)\r\n"
                        + "- EUFAD37 (Jelentése: Áfa tv. 37. §-a alapján másik tagállamban teljesített, fordítottan adózó ügylet)\r\n"
                        + "- EUFADE (Jelentése: másik tagállamban teljesített, nem az Áfa tv. 37. §-a alá tartozó, fordítottan adózó ügylet)\r\n"
                        + "- EUE (Jelentése: másik tagállamban teljesített, nem fordítottan adózó ügylet)\r\n"
                        + "- HO (Jelentése: harmadik országban teljesített ügylet)\r\n"
                        + "- UNKNOWN (Csak MODIFY és STORNO számlánál elfogadott, ha az előzmény nélküli (modifyWithoutMaster =\r\n"
                        + "true VAGY a hivatkozott számla verziója 3.0-nál kisebb)"
                    )
                },
                {
                    "INCOMPLETE_ELECTRONIC_INVOICE_REFERENCE",
                    (
                        "hivatkozott számla nem elektronikus számlaként elfogadott adatszolgáltatás",
                        "Módosításról (MODIFY) vagy érvénytelenítésről (STORNO) szóló adatszolgáltatás esetén"
                        + " a hivatkozott számlánál a completenessIndicator(az adatszolgáltatás maga az"
                        + " elektronikus számla) jelölő értéke false, és a beküldött MODIFY / STORNO számlánál"
                        + " completenessIndicator értéke true. "
                    )
                },
                {
                    "INVALID_LINE_VAT_AMOUNT_MISMATCH_CODE",
                    (
                        "érvénytelen adóalap és felszámított adó eltérés kód(tétel)",
                        "Az összes számlatípusnál tétel szinten (lineAmountsNormal, lineAmountsSimplified) is megadható adóalap és felszámított\r\n"
                        + "        adó eltérést jelölő kód, vatAmountMismatch néven. Ez alábontásra került egy kód (case) és adómérték (vatRate)\r\n"
                        + "        mezőkre.\r\n"
                        + "        A case értékre jelenleg az alábbi értékek elfogadottak (csak nagybetűvel megadva):\r\n"
                        + "        - REFUNDABLE_VAT (Jelentése: az áfa felszámítása a 11. vagy 14. § alapján történt és az áfát a számla\r\n"
                        + "        címzettjének meg kell térítenie)\r\n"
                        + "        - NONREFUNDABLE_VAT (Jelentése: az áfa felszámítása a 11. vagy 14. § alapján történt és az áfát a számla\r\n"
                        + "        címzettjének nem kell megtérítenie)\r\n"
                        + "        - UNKNOWN (Csak MODIFY és STORNO számlánál elfogadott, ha az előzmény nélküli (modifyWithoutMaster =\r\n"
                        + "        true VAGY a hivatkozott számla verziója 3.0-nál kisebb)"
                    )
                },
                {
                    "INVALID_SUMMARY_VAT_AMOUNT_MISMATCH_CODE",
                    (
                        "érvénytelen adóalap és felszámított adó eltérés kód(összesítő)",
                        "Az összes számlatípusnál összesítő szinten (summaryNormal, summarySimplified) is megadható adóalap és felszámított\r\n"
                        + "        adó eltérést jelölő csomópont,\r\n"
                        + "        vatAmountMismatch néven.Ez szintén alábontásra került egy kód(case) és adómérték\r\n"
                        + "        (vatRate) mezőkre.\r\n"
                        + "        A case értékre jelenleg az alábbi értékek elfogadottak(csak nagybetűvel megadva):\r\n"
                        + "        -REFUNDABLE_VAT(Jelentése: az áfa felszámítása a 11.vagy 14. § alapján történt és az áfát a számla\r\n"
                        + "        címzettjének meg kell térítenie)\r\n"
                        + "        - NONREFUNDABLE_VAT(Jelentése: az áfa felszámítása a 11.vagy 14. § alapján történt és az áfát a számla\r\n"
                        + "        címzettjének nem kell megtérítenie)\r\n"
                        + "        - UNKNOWN(Csak MODIFY és STORNO számlánál elfogadott, ha az előzmény nélküli(modifyWithoutMaster =\r\n"
                        + "        true VAGY a hivatkozott számla verziója 3.0 - nál kisebb)\r\n"
                        + "        "
                    )
                },
                {
                    "INVOICE_COMPLETENESS_MERGED_ITEM_INDICATOR_MISMATCH",
                    (
                        "összevont tételeket tartalmazó számla adatszolgáltatása nem lehet elektronikus számlaként elfogadott",
                        "Összevont adattartalmú tételeket tartalmazó számla (mergedItemIndicator = true) adatszolgáltatása nem"
                        + " lehet elektronikus számla, tehát a completenessIndicator jelölő értéke nem lehet true."
                    )
                },
                {
                    "INVOICE_COMPLETENESS_PRIVATE_PERSON_INDICATOR_MISMATCH",
                    (
                        "magánszemélynek kiállított számla adatszolgáltatása nem lehet elektronikus számlaként elfogadott",
                        "Magánszemélynek kiállított számla (customerVatStatus = PRIVATE_PERSON) adatszolgáltatása nem lehet"
                        + " elektronikus számla, tehát a completenessIndicator jelölő értéke nem lehet true."
                    )
                },
                {
                    "INVOICE_COMPLETENESS_NOT_ALLOWED",
                    (
                        "adatszolgáltatás elektronikus számlaként történő elfogadása nem engedélyezett",
                        "Adatszolgáltatás elektronikus számlaként történő elfogadtatása jelenleg nem támogatott,"
                        + " tehát completenessIndicator jelölő értéke nem lehet true. Ez egy átmeneti hibakód, ami a jogszabályok"
                        + " érvényre jutásának időpontjáig adhat a rendszer"
                    )
                },
                {
                    "INVALID_LINE_VAT_RATE_NORMAL",
                    (
                        "áfatartalom nem adható meg nem egyszerűsített tétel érték adatként",
                        "Tétel szinten, ha a normal típusú értékadatokat tartalmazó csomópont van képezve (lineAmountsNormal), akkor"
                        + " a lineVatRate csomóponton belül a vatContent érték nem tölthető ki, hiszen az csak egyszerűsített számlák"
                        + " esetén értelmezhető."
                    )
                },
                {
                    "INVALID_LINE_VAT_RATE_SIMPLIFIED",
                    (
                        "adómérték nem adható meg egyszerűsített tétel értékadatként",
                        "Tétel szinten, ha az egyszerűsített típusú értékadatokat tartalmazó csomópont van képezve"
                        + " (lineAmountsSimplified), akkor a lineVatRate csomóponton belül a vatPercentage érték nem tölthető ki,"
                        + " hiszen az csak nem egyszerűsített számlák esetén értelmezhető."
                    )
                },
                {
                    "INVALID_SUMMARY_VAT_RATE_NORMAL",
                    (
                        "áfatartalom nem adható meg nem egyszerűsített összesítő érték adatként",
                        "Összesítő szinten, ha a normal típusú értékadatokat tartalmazó csomópont"
                        + " van képezve (summaryNormal), akkor a vatRate csomóponton belül a vatContent érték nem tölthető ki,"
                        + " hiszen az csak egyszerűsített számlák esetén értelmezhető."
                    )
                },
                {
                    "INVALID_SUMMARY_VAT_RATE_SIMPLIFIED",
                    (
                        "adómérték nem adható meg egyszerűsített összesítő értékadatként",
                        "Összesítő szinten, ha az egyszerűsített típusú értékadatokat tartalmazó csomópont"
                        + " van képezve (summarySimplified), akkor a vatRate csomóponton belül a vatPercentage"
                        + " érték nem tölthető ki, hiszen az csak nem egyszerűsített számlák esetén értelmezhető"
                    )
                },
                {
                    "MISSING_CUSTOMER_DOMESTIC_TAXNUMBER",
                    (
                        "belföldi áfaalany vevő esetén a magyar adószám kötelező",
                        "Ha a vevő belföldi áfaalany (CustomerVatStatusType = DOMESTIC), akkor a magyar adószám (customerVatData)"
                        + " megadása kötelező(kivéve, ha az eladó áfaregisztrált)."
                    )
                },
                {
                    "CUSTOMER_COMMUNITY_TAXNUMBER_NOT_EXPECTED",
                    (
                        "belföldi áfaalany vevő esetén a közösségi adószám nem adható meg",
                        "Ha a vevő belföldi áfaalany (CustomerVatStatusType = DOMESTIC), akkor a közösségi adószám (communityVatNumber)"
                        + " nem adható meg."
                    )
                },
                {
                    "CUSTOMER_THIRD_STATE_TAXNUMBER_NOT_EXPECTED",
                    (
                        "belföldi áfaalany vevő esetén a harmadik országbeli adószám nem adható meg",
                        "Ha a vevő belföldi áfaalany (CustomerVatStatusType = DOMESTIC), akkor a harmadik országbeli adószám (thirdStateTaxId)"
                        + " nem adható meg."
                    )
                },
                {
                    "INVALID_LINE_VAT_AMOUNT_MISMATCH_VAT_RATE",
                    (
                        "érvénytelen adóalap és felszámított adó eltérés áfamérték(tétel)",
                        "Tétel szinten az adóalap és felszámított adó eltérést jelölő adómérték csak a következ értékek valamelyike"
                        + " lehet: 0.27, 0.18, 0.05, 0.2126, 0.1525, 0.0426"
                    )
                },
                {
                    "INVALID_SUMMARY_VAT_AMOUNT_MISMATCH_VAT_RATE",
                    (
                        "érvénytelen adóalap és felszámított adó eltérés áfamérték(összesítő)",
                        "Összesítő szinten az adóalap és felszámított adó eltérést jelölő adómérték csak a következ értékek"
                        + " valamelyike lehet: 0.27, 0.18, 0.05, 0.2126, 0.1525, 0.0426"
                    )
                },
                {
                    "DOMESTIC_TAXNUMBER_EXPECTED_REVERSE_CHARGE",
                    (
                        "belföldi fordított adózású ügyletnél a magyar adószám kötelező",
                        "Ha a számla tételei között szerepel olyan, ami belföldi fordított adózású (vatDomesticReverseCharge), akkor"
                        + " a magyar adószám(customerVatData) megadása kötelező."
                    )
                },
                {
                    "INVALID_INVOICE_NUMBER",
                    (
                        "érvénytelen számla sorszám",
                        "A számla sorszáma (invoiceNumber) elején és végén nem lehet whitespace"
                        + " karakter (LF (line feed), CR (carriage return),HT(horizontal tab),space)."
                    )
                }
            };

        /// <summary>
        /// Stores the three identifying values without checking them, so null strings and any int,
        /// including negative ones, are accepted. Status is not set here and keeps its enum type's
        /// default value until assembly code assigns it. Both lists start empty, so a fresh
        /// instance has AnyMessages false and an empty Messages sequence.
        /// </summary>
        public InvoiceInfo(string invoiceNumber, string transactionId, int index)
        {
            // Kept only for callers; no other logic in this class reads the invoice number.
            InvoiceNumber = invoiceNumber;
            // Stored as given and, like the number, read by nothing else here.
            TransactionId = transactionId;
            // Stored as given; the class never compares or orders by this value.
            Index = index;
        }

        /// <summary>
        /// The public setter lets callers replace the number after construction. Nothing in this
        /// class depends on it, so a change affects only what callers read back.
        /// </summary>
        public string InvoiceNumber { get; set; }
        /// <summary>
        /// Publicly settable like the number. Message lookup and status text never read it, so
        /// changing it does not change Messages or GetNavStatusText.
        /// </summary>
        public string TransactionId { get; set; }
        /// <summary>
        /// A caller-supplied position with no range or uniqueness check here. Two instances may
        /// carry the same index.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Only code in this assembly can assign the status. Outside callers can read the raw value
        /// or ask GetNavStatusText for a label. Until it is assigned, the property holds the enum's
        /// default value.
        /// </summary>
        public InvoiceStatusTypeExtended Status { get; internal set; }

        /// <summary>
        /// Becomes true as soon as either list holds at least one entry of any kind. An entry with
        /// an unknown code, or a business entry that is not an ERROR, still counts. Any stops at
        /// the first element, so this check is cheap to repeat, unlike Messages, which serializes
        /// every entry each time it is enumerated.
        /// </summary>
        public bool AnyMessages => _technicalValidationMessages.Any() || _businessValidationMessages.Any();

        /// <summary>
        /// Built lazily with yield return, so nothing is serialized until a caller enumerates. Each
        /// new enumeration walks both lists again and re-serializes every entry, so reading it
        /// twice costs twice and picks up entries added in between. Each yielded string is a
        /// separate compact JSON object with the properties Message, HibaKod and MegoldasJavaslat;
        /// together they do not form a JSON array. Calling AddMessage while an enumeration is in
        /// progress makes the List enumerator throw InvalidOperationException on its next step.
        /// </summary>
        public IEnumerable<string> Messages
        {
            // The iterator body runs in steps, one step per MoveNext. A caller that stops early,
            // for example with First(), never serializes the rest, and if it stops inside the
            // technical loop the business list is not touched.
            get
            {
                // Technical entries go first. Each entry yields exactly one line, even when its
                // code is null or missing from the table; in that case both lookup fields stay
                // empty.
                foreach (var tv in _technicalValidationMessages)
                {
                    // Both lookup fields start as empty strings so that an unmatched code
                    // serializes as "" rather than null. For example, an entry with code FOO and
                    // message x yields {"Message":"x","HibaKod":"","MegoldasJavaslat":""}.
                    var hibaKod = "";
                    // Reset for every entry inside the loop, so text found for one entry never
                    // carries over to the next.
                    var megoldasJavaslat = "";
                    // Dictionary.ContainsKey throws ArgumentNullException for a null key, so the
                    // ?? swaps a null code for the empty string, which the table lacks, and the
                    // branch is skipped. The indexer on the next line runs only after ContainsKey
                    // has found the key, so it receives a non-null code and cannot throw
                    // KeyNotFoundException. A hit such as SCHEMA_VIOLATION deconstructs that
                    // entry's pair straight into the two locals.
                    if (_technicalErrors.ContainsKey(tv.ValidationErrorCode ?? ""))
                        (hibaKod, megoldasJavaslat) = _technicalErrors[tv.ValidationErrorCode];

                    // Serializes an anonymous object, so the JSON property names and their order
                    // come from the member names written here. Message is copied from the entry
                    // unchanged; with Newtonsoft's default settings a null message is written as
                    // "Message":null rather than omitted. Line breaks inside table texts appear as
                    // escape sequences within the JSON string value.
                    yield return Newtonsoft.Json.JsonConvert.SerializeObject(new
                    {
                        Message = tv.Message, HibaKod = hibaKod, MegoldasJavaslat = megoldasJavaslat
                    });
                }
                // Business entries follow, only after every technical entry has been yielded. Each
                // produces exactly one JSON line in the same three-property shape.
                foreach (var bv in _businessValidationMessages)
                {
                    // Same empty-string default as in the technical loop, reset per entry. A
                    // business entry that is not an ERROR, or whose code is not a key, keeps both
                    // fields empty.
                    var hibaKod = "";
                    // Left empty unless the lookup below succeeds, so non-ERROR entries always
                    // serialize this field as "".
                    var megoldasJavaslat = "";
                    // Both conditions must hold: the result code is ERROR and the code is a key of
                    // the business table. The && short-circuits, so for non-ERROR entries the
                    // table is not consulted at all. For example, an ERROR entry with code
                    // INVOICE_LINE_MISSING gets that row's description and remedy, while the same
                    // code under any other result code yields two empty fields.
                    if (bv.ValidationResultCode == BusinessResultCodeType.ERROR &&
                        _businessErrors.ContainsKey(bv.ValidationErrorCode))
                        (hibaKod, megoldasJavaslat) = _businessErrors[bv.ValidationErrorCode];
                    // Same anonymous shape as the technical lines, so a consumer cannot tell
                    // technical from business lines by their structure. Only their position
                    // separates them: all technical lines come first.
                    yield return Newtonsoft.Json.JsonConvert.SerializeObject(new
                    {
                        Message = bv.Message, HibaKod = hibaKod, MegoldasJavaslat = megoldasJavaslat
                    });
                }
            }
        }

        /// <summary>
        /// Appends a technical validation entry for this invoice. The method is internal, so only
        /// the assembly's own processing code fills the list. No deduplication or filtering happens
        /// here: the entry is matched against the technical table only later, when Messages is
        /// enumerated.
        /// </summary>
        internal void AddMessage(TechnicalValidationResultType message)
        {
            // Appending grows the List, which invalidates any enumerator already walking it; a
            // Messages enumeration in progress then fails on its next step.
            _technicalValidationMessages.Add(message);
        }

        /// <summary>
        /// Overload for business validation entries. The compiler picks the overload by the
        /// argument's static type, so the entry lands in the business list. It is matched against
        /// the business table later, and only if its result code is ERROR.
        /// </summary>
        internal void AddMessage(BusinessValidationResultType message)
        {
            // Kept in arrival order; the entry's result code is not inspected here, so warnings
            // and errors share this one list.
            _businessValidationMessages.Add(message);
        }

        /// <summary>
        /// Maps Status to a fixed display label by testing it against nine enum values in turn and
        /// returning on the first match. Each test is a plain equality check against a distinct
        /// value, so reordering the checks would not change any result. Any other value falls
        /// through to the fallback label at the end. That includes an integer cast to the enum
        /// outside its listed members.
        /// </summary>
        public string GetNavStatusText()
        {
            // Send and Delivered are tested first, but a match is decided by equality alone, not
            // by this order.
            if (Status == InvoiceStatusTypeExtended.Send)
                return "Küldendő";
            if (Status == InvoiceStatusTypeExtended.Delivered)
                return "Elküldve";
            // Aborted and CommunicationError get separate labels, so the two cases stay
            // distinguishable in the output text.
            if (Status == InvoiceStatusTypeExtended.Aborted)
                return "Elutasítva";
            // Done and DoneWithErrors map to different labels. The validation details behind a
            // status come from Messages, not from this method.
            if (Status == InvoiceStatusTypeExtended.Done)
                return "Sikeres";
            if (Status == InvoiceStatusTypeExtended.DoneWithErrors)
                return "Sikeres, megjegyzésekkel";
            // Processing, Received and Saved are separate intermediate states, each with its own
            // label, so a caller sees which one the invoice is in.
            if (Status == InvoiceStatusTypeExtended.Processing)
                return "Feldolgozás alatt";
            if (Status == InvoiceStatusTypeExtended.Received)
                return "Befogadva";
            // CommunicationError has its own label here. The text shown for it carries no details;
            // any details have to come from elsewhere, such as Messages.
            if (Status == InvoiceStatusTypeExtended.CommunicationError)
                return "Hiba";
            // Saved is the last value tested. A status matching none of the nine comparisons
            // reaches the fallback below.
            if (Status == InvoiceStatusTypeExtended.Saved)
                return "Feldolgozáshoz elmentve";

            // Fallback for every Status value not matched above. This includes the enum's default
            // value whenever that default is not one of the nine values tested.
            return "Ismeretlen";
        }
    }
}
