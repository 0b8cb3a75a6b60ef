namespace NAV.Online.Szamla.Model.v3.API
{
    using System;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;
    using Newtonsoft.Json;
    using System.CodeDom.Compiler;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System.Net;
    using System.Collections.Generic;
    
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api", IsNullable = false)]
    [System.ComponentModel.DesignerCategory("code")]
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]    
    public class GeneralErrorResponse : GeneralErrorResponseType
    {
        public void Throw(WebException ex)
        {
            var response = ex.Response as HttpWebResponse;
            var message = Result.Message ?? ex.Message;
            var megoldasJavaslat = "";
            if (response != null && _httpErrors.ContainsKey((response.StatusCode, Result.ErrorCode)))
            {
                (message, megoldasJavaslat) = _httpErrors[(response.StatusCode, Result.ErrorCode)];
            }
            throw new NavErrorException(message, megoldasJavaslat, ex) 
            {
                FuncCode = Result.FuncCode,
                ErrorCode =  Result.ErrorCode,
                Notifications = new List<NAV.Common.NotificationType>(Result.Notifications),
                TechnicalValidationMessages = new List<NAV.Common.TechnicalValidationResultType>(TechnicalValidationMessages)
            };
        }
        public string GetMessage(WebException ex)
        {
            var response = ex.Response as HttpWebResponse;
            if (response == null) 
                throw new ArgumentException(nameof(ex));
            var message = Result.Message ?? ex.Message;
            var megoldasJavaslat = "";
            var error = (http: response.StatusCode, errorCode: Result.ErrorCode);
            if (_httpErrors.ContainsKey(error))
            {
                (message, megoldasJavaslat) = _httpErrors[error];
            }
            return JsonConvert.SerializeObject(new
            {
                message,
                megoldasJavaslat,
                operation = Result.FuncCode.ToString(),
                Result.ErrorCode,
                Notifications = Result.Notifications,
                TechnicalValidationMessages = TechnicalValidationMessages
            });
        }

        private readonly Dictionary<(HttpStatusCode, string), (string, string)> _httpErrors = new()
        {
            {(HttpStatusCode.BadRequest, "INVALID_REQUEST"),("Nem séma-valid XML a request body-ban", "A beküldött XML - válaszban felsorolt - elemei sértik az invoiceApi.xsd megkötéseit, javítani kell.")},
            {(HttpStatusCode.Unauthorized, "INVALID_SECURITY_USER"), ("A kérésben hibás a login + passwordHash pár", "Számos esetben jelentkezhet a hibaüzenet. Lehetséges okok: a megadott login névvel nem létezik felhasználó, vagy nem helyes a jelszava, vagy a login + passwordHash pár szemantikailag helyes, de a jelszóhash rosszul kerül kiszámításra a kliens oldalán.Meg kell győződni az adatok és a hashelés helyességéről, szükség esetén fel kell venni a kapcsolatot a technikai felhasználót birtokló adózóval.")},
            {(HttpStatusCode.InternalServerError, "NOT_REGISTERED_CUSTOMER"), ("A kérésben megadott adózó nincs regisztrálva", "A user tagban megadott adószám nem regisztrált adózóhoz tartozik")},
            {(HttpStatusCode.InternalServerError, "INVALID_CUSTOMER"), ("A kérésben hibás az adószám (taxNumber)", "A user tagban megadott adószám vagy nem létezik, vagy a státusza nem engedi a számlaműveletek végzését. Meg kell győződni az adatok helyességéről, szükség esetén fel kell venni a kapcsolatot az érintett adózóval.")},
            {(HttpStatusCode.InternalServerError, "INVALID_USER_RELATION"), ("A kérésben szereplő entitások között nincs kapcsolat", "A megadott adószámhoz nem tartozik a megadott login névvel technikai felhasználó, vagy a felhasználó státusza már nem engedélyezi a művelet elvégzését.Meg kell győződni az adatok helyességéről, szükség esetén fel kell venni a kapcsolatot az érintett adózóval")},
            {(HttpStatusCode.InternalServerError, "FORBIDDEN"), ("A kérésben szereplő technikai felhasználó nem jogosult az endpoint szolgáltatását hívni", "A technikai felhasználók jogosultságait az adózó elsődleges felhasználói osztják ki. Szükség esetén fel kell venni a kapcsolatot az érintett adózóval.")},
            {(HttpStatusCode.BadRequest, "REQUEST_ID_NOT_UNIQUE"), ("A kérésben szereplő requestId nem egyedi", "A kérésben szereplő adószámra a megadott requestId-t már felhasználták. Az egyediség miatt új id megadása szükséges.")},
            {(HttpStatusCode.BadRequest, "INVALID_REQUEST_SIGNATURE"), ("A kérésben szereplő requestSignature hibás", "A szerver oldalon elvégzett requestSignature számítás nem egyezik meg a kliens oldalon kiszámított értékkel. A számítás módjáról ld.a „requestSignature számítása” című fejezetet.")},
            {(HttpStatusCode.BadRequest, "INDEX_NOT_SEQUENTIAL"), ("A kérésben szereplő index nem sorfolytonos", "Az invoiceOperations listaelem alatt lévő indexeknek sorfolytonosan emelkedőnek kell lenniük. Ellenőrizni kell, hogy a kérésben nincs helytelen sorrendű, hézagos, vagy 1 - nél többször előforduló index.")},
            {(HttpStatusCode.BadRequest, "INVALID_EXCHANGE_TOKEN"), ("A kérésben szereplő adatszolgáltatási token érvénytelen", "Számos esetben jelentkezhet a hibaüzenet. Lehetséges okok: a megadott token nem található a rendszerben, a token már lejárt, a token nem a megadott adózóra lett kiállítva, vagy a kliensoldali AES dekódolás hiányzik, esetleg hibás.Meg kell győződni az adatok és a dekódolás helyességéről")},
            {(HttpStatusCode.BadRequest, "REQUEST_VERSION_NOT_ALLOWED"), ("A kérésben szereplő requestVersion tag értéke már nem megengedett", "A kérés requestVersion értéke már nem támogatott verzió. Ez akkor fordulhat elő, amikor valamilyen szabály változása miatt át kell állni az interfész egy újabb verziójára úgy, hogy adott időponttól kezdve a korábbi verzió már nem használható.Javítani kell!")},
            {(HttpStatusCode.ServiceUnavailable, "MAINTENANCE_MODE"), ("Karbantartás van folyamatban", "A hívott operáció karbantartás miatt átmenetileg nem szolgál ki. Kísérje figyelemmel a felületen elhelyezett tájékoztatót és ismételje meg a kérést egy későbbi időpontban!")},
            {(HttpStatusCode.InternalServerError, "STATUS_QUERY_NOT_ALLOWED"), ("Túl alacsony a státusz lekérdezés verziószáma", "A feldolgozási státusz lekérdezésének requestVersion értéke nem lehet a lekérdezett tranzakció beküldéskori requestVersion értékétől kisebb.Javítani kell!")},
            {(HttpStatusCode.BadRequest, "MULTIPLE_QUERY_RESULT_FOUND"), ("A keresett számlaszám többször szerepel érvényesként a rendszerben", "A hibaüzenet a /queryInvoiceData és /queryInvoiceCheck operációkban adható vissza akkor, ha a lekérdezett számlaszám többször érvényesként szerepel a rendszerben.Ebben az esetben a számlaszámot technikailag érvényteleníteni kell, majd a jóváhagyást követően az adatszolgáltatást meg kell ismételni a helyes adatokkal.")},
            {(HttpStatusCode.BadRequest, "BAD_QUERY_PARAM_OVERLAP"), ("Dátumátfedés a lekérdező paraméterekben", "A hibaüzenet a /queryInvoiceDigest operációban adható vissza akkor, ha a kötelező keresőparaméterek (invoiceIssueDate vagy insDate) dátumai átfedik egymást.A paraméterek között legfeljebb egyenlőség engedélyezett.Javítani kell!")},
            {(HttpStatusCode.BadRequest, "BAD_QUERY_PARAM_RANGE_EXCEEDED"), ("Túl nagy lekérdezési intervallum", "A hibaüzenet a /queryInvoiceDigest operációban adható vissza akkor, ha a kötelező keresőparaméterek (invoiceIssueDate vagy insDate) dátumai közötti távolság nagyobb, mint 35 nap.Szűkíteni kell a keresett intervallumot.")},
            {(HttpStatusCode.BadRequest, "BAD_QUERY_PARAM_EQ_NOT_STANDALONE"), ("Egyenlőségre történő keresés nem önmagában áll", "A hibaüzenet a /queryInvoiceDigest operációban adható vissza akkor, ha a relációs keresőparaméterek között valamelyik csomópont kétszer van megképezve, és a kettő közül az egyikben az EQ keresőfeltétel szerepel.Az EQ kereső operator adott csomóponton csak önmagában állhat, javítani kell!")},
            {(HttpStatusCode.BadRequest, "BAD_QUERY_PARAM_OPERATOR_COLLISION"), ("Hibás intervallum meghatározás a lekérdezésben", "A hibaüzenet a /queryInvoiceDigest operációban adható vissza akkor, ha a relációs keresőparaméterek között valamelyik csomópont kétszer van megképezve, és a keresőfeltételek nyitott intervallumot határoznak meg(pl: GT és GT, vagy LT és LTE kereső operátorok állnak párban) Az intervallumos keresésnél a keresőoperátorok közül az egyiknek GT vagy GTE, míg a másiknak LT vagy LTE értéket kell adni.")},
            {(HttpStatusCode.BadRequest, "BAD_QUERY_PARAM_SUPPLIER_NOT_EXPECTED"), ("A kiállítóként kereséskor nem szabad a kiállító adószámára szűrni", "A hibaüzenet mindkét számla lekérdező operációban (queryInvoiceCheck és queryInvoiceData) visszaadható akkor, ha a keresést számlaszám megadásával végezzük, a keresés kiállítóként történik és a kiállítói adószámra szűrés ki van töltve.A kérésből törölni kell a supplierTaxNumber taget!")},
            {(HttpStatusCode.BadRequest, "BAD_QUERY_PARAM_SUPPLIER_EXPECTED"), ("A vevői kereséskor többértelmű eredményhalmaz, szűrni kell a kiállító adószámára", "A hibaüzenet mindkét számla lekérdező operációban (queryInvoiceCheck és queryInvoiceData) visszaadható akkor, ha a keresést számlaszám megadásával végezzük, a keresés vevőként történik és a keresett számlaszámot több kiállító is kiállította ugyan azon vevőnek.A kérésben meg kell adni a supplierTaxNumber taget.A szűrésre használható adószámok listáját a / queryInvoiceDigest operációból lehet megállapítani.")},
            {(HttpStatusCode.BadRequest, "INVALID_TIMESTAMP"), ("A kérésben megadott időbélyeg 1 napon kívül esik", "A hibaüzenet az összes autentikációt tartalmazó operációban adható vissza akkor, ha a header csomópontban megadott timestamp értéke a szerveridő ±1 napos intervallumán kívül esik.")},
            {(HttpStatusCode.BadRequest, "INVALID_PASSWORD_HASH_CRYPTO"), ("A technikai felhasználó jelszavának hash-képző algoritmusa helytelen", "A hibaüzenet akkor adható vissza, ha a user/passwordHash/cryptoType értéke nem SHA-512.")},
            {(HttpStatusCode.BadRequest, "INVALID_REQUEST_SIGNATURE_HASH_CRYPTO"), ("A kérés aláírásának hash-képző algoritmusa helytelen", "A hibaüzenet akkor adható vissza, ha a user/requestSignature/cryptoType értéke nem SHA3-512.")},
            {(HttpStatusCode.BadRequest, "INVALID_REQUEST_VERSION"), ("A kérés verziója érvénytelen", "A hibaüzenet akkor adható vissza, ha a header/requestVersion értéke nem 3.0")},
            {(HttpStatusCode.BadRequest, "INVALID_HEADER_VERSION"), ("A header verziója érvénytelen", "A hibaüzenet akkor adható vissza, ha a /header/headerVersion értéke meg van adva és nem 1.0")},
            {(HttpStatusCode.InternalServerError, "OPERATION_FAILED"), ("Váratlan feldolgozási hiba", "Az aszinkron műveletek hibatűrése szerver oldalon biztosított. A szóban forgó hiba csak szinkronhívásoknál jelentkezhet, ilyenkor a műveletet kis idő elteltével meg kell ismételni.Ha az éles rendszerben többszöri próbálkozásra sem sikerül a művelet, fel kell venni a kapcsolatot a NAV helpdeskkel, azonban célszerű előtte tájékozódni, hogy a portál oldalon nincs - e üzemszünettel, üzemzavarral kapcsolatos tájékoztatás.Felhívjuk a figyelmet, hogy a felhasználói teszt rendszerben nincs garantált rendelkezésre állás, ezért kérjük, hogy a tesztrendszer hibáit ne jelentsék be! (A hibakód továbbá akkor is jelentkezhet, ha egy request nem a megfelelő operáció végpontjára van beküldve, például egy sémavalid számla beküldése a / manageInvoice helyett a / queryTaxpayer végpontra történik.)")},
            {(HttpStatusCode.InternalServerError, "NOT_ALLOWED_EXCEPTION"), ("Nem létező művelet", "A hibaüzenet akkor fordulhat elő, ha egy végpont hívása nem a megfelelő HTTP metódussal történik. (Pl. a POST metódust váró manageInvoice - ra érkezik egy GET hívás)")}
        };

        private static XmlSerializer _serializer;

        private static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                {
                    _serializer = new XmlSerializerFactory().CreateSerializer(typeof(GeneralErrorResponse));
                }
                return _serializer;
            }
        }
        
        /// <summary>
        /// Serializes current GeneralErrorResponse object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public override string Serialize(System.Text.Encoding encoding)
        {
            StreamReader streamReader = null;
            MemoryStream memoryStream = null;
            try
            {
                memoryStream = new MemoryStream();
                XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
                xmlWriterSettings.Encoding = encoding;
                xmlWriterSettings.Indent = true;
                xmlWriterSettings.IndentChars = "  ";
                XmlWriter xmlWriter = XmlWriter.Create(memoryStream, xmlWriterSettings);
                Serializer.Serialize(xmlWriter, this);
				memoryStream.Seek(0, SeekOrigin.Begin);
                streamReader = new StreamReader(memoryStream, encoding);
                return streamReader.ReadToEnd();
            }
            finally
            {
                if ((streamReader != null))
                {
                    streamReader.Dispose();
                }
                if ((memoryStream != null))
                {
                    memoryStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Serializes current GeneralErrorResponse object into an XML document
        /// </summary>
        /// <returns>string XML value</returns>
        public override string Serialize()
        {
            return Serialize(System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// Deserializes workflow markup into an GeneralErrorResponse object
        /// </summary>
        /// <param name="input">string workflow markup to deserialize</param>
        /// <param name="obj">Output GeneralErrorResponse object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool Deserialize(string input, out GeneralErrorResponse obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = Deserialize(input);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool Deserialize(string input, out GeneralErrorResponse obj)
        {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }

        public static GeneralErrorResponse Deserialize(string input)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(input);
                return ((GeneralErrorResponse)(Serializer.Deserialize(XmlReader.Create(stringReader))));
            }
            finally
            {
                if ((stringReader != null))
                {
                    stringReader.Dispose();
                }
            }
        }

        public static GeneralErrorResponse Deserialize(System.IO.Stream s)
        {
            return ((GeneralErrorResponse)(Serializer.Deserialize(s)));
        }

        /// <summary>
        /// Serializes current GeneralErrorResponse object into file
        /// </summary>
        /// <param name="fileName">full path of outupt xml file</param>
        /// <param name="exception">output Exception value if failed</param>
        /// <returns>true if can serialize and save into file; otherwise, false</returns>
        public override bool SaveToFile(string fileName, System.Text.Encoding encoding, out System.Exception exception)
        {
            exception = null;
            try
            {
                SaveToFile(fileName, encoding);
                return true;
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }

        public override bool SaveToFile(string fileName, out System.Exception exception)
        {
            return SaveToFile(fileName, System.Text.Encoding.UTF8, out exception);
        }

        public override void SaveToFile(string fileName)
        {
            SaveToFile(fileName, System.Text.Encoding.UTF8);
        }

        public override void SaveToFile(string fileName, System.Text.Encoding encoding)
        {
            StreamWriter stream = null;
            try
            {
                string xmlString = Serialize(encoding);
                stream = new StreamWriter(fileName, false, encoding);
                stream.WriteLine(xmlString);
                stream.Close();
            }
            finally
            {
                if ((stream != null))
                {
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// Deserializes xml markup from file into an GeneralErrorResponse object
        /// </summary>
        /// <param name="fileName">string xml file to load and deserialize</param>
        /// <param name="obj">Output GeneralErrorResponse object</param>
        /// <param name="exception">output Exception value if deserialize failed</param>
        /// <returns>true if this XmlSerializer can deserialize the object; otherwise, false</returns>
        public static bool LoadFromFile(string fileName, System.Text.Encoding encoding, out GeneralErrorResponse obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = LoadFromFile(fileName, encoding);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out GeneralErrorResponse obj, out System.Exception exception)
        {
            return LoadFromFile(fileName, System.Text.Encoding.UTF8, out obj, out exception);
        }

        public static bool LoadFromFile(string fileName, out GeneralErrorResponse obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        public static GeneralErrorResponse LoadFromFile(string fileName)
        {
            return LoadFromFile(fileName, System.Text.Encoding.UTF8);
        }

        public static GeneralErrorResponse LoadFromFile(string fileName, System.Text.Encoding encoding)
        {
            FileStream file = null;
            StreamReader sr = null;
            try
            {
                file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                sr = new StreamReader(file, encoding);
                string xmlString = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return Deserialize(xmlString);
            }
            finally
            {
                if ((file != null))
                {
                    file.Dispose();
                }
                if ((sr != null))
                {
                    sr.Dispose();
                }
            }
        }
    }
}
