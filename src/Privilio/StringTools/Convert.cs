using System;
using System.Globalization;
using System.IO;
namespace Privilio.StringTools
{
    /// <summary>
    /// classe statique de conversion de chaines de caractère en d'autres objets
    /// </summary>
    public class Convert
    {
        /// <summary>
        /// convertir une chaine de caractère en Stream
        /// </summary>
        /// <param name="s">chaine de caractère à convertir</param>
        /// <returns>Stream obtenu à partir de la chaine</returns>
        public static Stream ToStream(string s)
        {
            // A StreamWriter on a stream defaults to UTF-8 without a byte order mark. The writer
            // is flushed but not disposed, because disposing it would close the MemoryStream. The
            // position is reset to 0 so that a reader starts at the first byte.
            MemoryStream result = new MemoryStream();
            StreamWriter writer = new StreamWriter(result);
            writer.Write(s);
            writer.Flush();
            result.Position = 0L;
            return result;
        }
        /// <summary>
        /// convertir un objet en decimal
        /// </summary>
        /// <param name="o">objet à convertir</param>
        /// <returns>décimal issu de la chaine (non formatée en fonction votre convention régionale)</returns>
        public static decimal ToDecimal(object o)
        {
            if (o == null)
            {
                return decimal.Zero;
            }
            // The value passes through double, so the decimal result is limited to double
            // precision, and a 20-digit decimal comes back rounded.
            return System.Convert.ToDecimal(Convert.ToDouble(o.ToString()));
        }
        /// <summary>
        /// convertir un objet en double
        /// </summary>
        /// <param name="o">objet à convertir</param>
        /// <returns>réel double issu de la chaine (non formatée en fonction votre convention régionale)</returns>
        public static double ToDouble(object o)
        {
            if (o == null)
            {
                return 0.0;
            }
            return Convert.ToDouble(o.ToString());
        }
        /// <summary>
        /// convertir une chaine de caractère en double
        /// </summary>
        /// <param name="s">chaine de caractère à convertir</param>
        /// <returns>réel double issu de la chaine (non formatée en fonction votre convention régionale)</returns>
        public static double ToDouble(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return 0.0;
            }
            // The current culture's currency and percent symbols are stripped first, so "50 %"
            // gives 50, not 0.5.
            s = s.Replace(NumberFormatInfo.CurrentInfo.CurrencySymbol, string.Empty);
            s = s.Replace(CultureInfo.CurrentCulture.NumberFormat.PercentSymbol, string.Empty);
            // When both '.' and ',' appear, the last one is the decimal mark and the other kind
            // separates thousands, so "1,234.5" and "1.234,5" give 1234.5. Then both become the
            // current decimal separator, so under a comma culture "12.5" turns into "12,5" and
            // parses as 12.5.
            if (s.Contains(".") && s.Contains(","))
            {
                s = s.Replace(s.LastIndexOf('.') > s.LastIndexOf(',') ? "," : ".", string.Empty);
            }
            s = s.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            s = s.Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            try
            {
                return System.Convert.ToDouble(s);
            }
            catch (Exception)
            {
                // If the current-culture parse throws, the mapped text is retried with the
                // invariant culture. An exception from this second parse reaches the caller.
                return double.Parse(s, CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// convertir une chaine de caractère en booléen
        /// </summary>
        /// <param name="input">chaine de caractère à convertir</param>
        /// <returns>booléen vrai ou faux (ex: true = 1)</returns>
        public static bool ToBoolean(string input)
        {
            // "1" or "true" in any case gives true, and "0" or "false" gives false. Other text
            // goes to System.Convert.ToBoolean, which trims white space, so " true " still gives
            // true; text such as "yes" throws FormatException.
            if (input == "1" || input?.ToLower() == "true")
            {
                return true;
            }
            if (input == "0" || input?.ToLower() == "false")
            {
                return false;
            }
            return System.Convert.ToBoolean(input);
        }
    }
}
