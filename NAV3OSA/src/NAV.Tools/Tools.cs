/*
 * Small stateless helpers shared by the NAV model code: culture-invariant formatting and parsing
 * of decimals and timestamps, a validation attribute that applies one pattern to every item of a
 * string list, string truncation, SHA3-512 hashing, and XML serialization of model objects.
 * Serialize writes through an XmlWriter into a memory stream and reads it back as text. SaveToFile
 * builds on Serialize and reports failure through an out exception instead of throwing.
 */
namespace NAV.Tools
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Számok XML-be írható (kultúrafüggetlen) alakja
    /// </summary>
    public static class FormatStrings
    {
        public static string ParseableString(decimal value)
        {
            // Invariant culture always gives a dot as decimal separator and no grouping, so
            // 1234.5m becomes "1234.5" even under a culture that writes a comma.
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// NAV időbélyege (UTC, legfeljebb 3 tizedes másodperc, Z végződés)
        /// </summary>
        public static string TimestampString(DateTime value)
        {
            // The fields are written as they stand and a literal Z is appended, with no
            // conversion, so the caller must pass a UTC value (Send passes DateTime.UtcNow);
            // milliseconds always take three digits, e.g. 8:05:03.07 gives "08:05:03.070Z".
            return value.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A lista minden (nem üres) elemére alkalmazott <see cref="RegularExpressionAttribute"/>
    /// </summary>
    public class ItemRegularExpressionAttribute : RegularExpressionAttribute
    {
        public ItemRegularExpressionAttribute(string pattern) : base(pattern)
        {
        }

        public override bool IsValid(object value)
        {
            // Null and any value that is not a string sequence pass; an empty list passes, while a
            // single null or empty item fails the whole list.
            return value is not IEnumerable<string> items || items.All(item => !string.IsNullOrEmpty(item) && base.IsValid(item));
        }
    }

    public static class StringExtensions
    {
        public static decimal GetDecimal(string value)
        {
            // Null or empty gives zero instead of an exception; NumberStyles.Float accepts a sign,
            // a decimal point and an exponent but no thousands separator, so "1.5E3" gives 1500.
            return string.IsNullOrEmpty(value) ? decimal.Zero : decimal.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static DateTime GetTimestamp(string value)
        {
            // A string carrying an offset or a trailing Z comes back converted to UTC.
            return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
        }

        /// <summary>
        /// A szöveg legfeljebb <paramref name="length"/> hosszú eleje
        /// </summary>
        public static string CutLength(this string value, int length)
        {
            // Null and strings already short enough come back as they are; a 32-character GUID cut
            // to 30 loses its last two characters.
            return value == null || value.Length <= length ? value : value.Substring(0, length);
        }

        /// <summary>
        /// A szöveg UTF-8 bájtjainak SHA3-512 kivonata nagybetűs hexadecimális alakban
        /// </summary>
        public static string Sha3_512(this string value)
        {
            // SHA3-512 yields 64 bytes, so the result is always 128 uppercase hex characters; a
            // null value throws in GetBytes.
            return Convert.ToHexString(SHA3_512.HashData(Encoding.UTF8.GetBytes(value)));
        }
    }

    /// <summary>
    /// A generált modell osztályok közös XML (de)szerializálása
    /// </summary>
    public static class XmlSerialization
    {
        public static string Serialize(object obj, Encoding encoding)
        {
            using (var ms = new MemoryStream())
            {
                var xws = new XmlWriterSettings { Encoding = encoding, Indent = true, IndentChars = "  " };
                using (var xw = XmlWriter.Create(ms, xws))
                {
                    // The serializer is created for the runtime type of obj, so a derived model
                    // class is written with its own members; a null obj throws here.
                    new XmlSerializerFactory().CreateSerializer(obj.GetType()).Serialize(xw, obj);
                }
                // The XmlWriter was disposed above, which flushes its buffer, so rewinding here
                // lets the reader see the whole document; the StreamReader also skips a byte order
                // mark if the encoding wrote one.
                ms.Seek(0, SeekOrigin.Begin);
                using (var sr = new StreamReader(ms, encoding))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        public static object Deserialize(Type type, Stream s)
        {
            // Returns an untyped object that the caller casts; malformed XML or an unexpected root
            // element makes Deserialize throw InvalidOperationException.
            return new XmlSerializerFactory().CreateSerializer(type).Deserialize(s);
        }

        public static bool SaveToFile(object obj, string fileName, Encoding encoding, out Exception exception)
        {
            exception = null;
            try
            {
                // The text is encoded again with the same encoding it declares, and an existing
                // file is overwritten.
                File.WriteAllText(fileName, Serialize(obj, encoding), encoding);
                return true;
            }
            catch (Exception e)
            {
                // Any exception from serializing or writing is handed back here; on success
                // exception stays null.
                exception = e;
                return false;
            }
        }
    }
}
