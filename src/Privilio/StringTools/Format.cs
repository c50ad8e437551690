/*
 * Adds and strips text decorations for export strings, such as brackets, parentheses, quotes,
 * spaces, a custom token or XML tags, and joins strings with a separator. Every member is static
 * and keeps no state, so calls can run in any order. Most wrappers return an empty string for null
 * or empty input instead of a bare pair of delimiters, so chained calls never produce "[]" or
 * "()". KeyValueClause builds a single comparison clause for filtering, and quotes the value only
 * when it is neither a boolean nor a number.
 */
namespace Privilio.StringTools
{
    /// <summary>
    /// classe de statique d'utilitaires de formatage de chaines de caractères
    /// </summary>
    public class Format
    {
        /// <summary>
        /// mettre entre crochets une chaine de caractère
        /// </summary>
        /// <param name="s">chaine de caractère à mettre entre crochets</param>
        /// <returns>retourne la chaine entourée par des crochets</returns>
        public static string Bracketed(string s)
        {
            // Null or empty input gives an empty string rather than "[]", so an absent name drops
            // out of joined output instead of leaving empty brackets.
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            return "[" + s + "]";
        }
        /// <summary>
        /// mettre entre parenthèses une chaine de caractère
        /// </summary>
        /// <param name="s">chaine de caractère à mettre entre parenthèses</param>
        /// <returns>retourne la chaine entourée par des parenthèses</returns>
        public static string Braced(string s)
        {
            // Follows the same empty rule as Bracketed: Braced("") is "", and KeywordBraced relies
            // on this.
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            return "(" + s + ")";
        }
        /// <summary>
        /// mettre entre parenthèses le contenu d'un mot-clef
        /// </summary>
        /// <param name="keyword">le mot-clef</param>
        /// <param name="content">le contenu</param>
        /// <returns>les contenu entre parenthèses du mot-clef</returns>
        public static string KeywordBraced(string keyword, string content)
        {
            // Only the keyword decides whether anything is produced. Empty content still returns
            // the keyword, because Braced drops the parentheses: KeywordBraced("Max", "") gives
            // "Max" and KeywordBraced("Max", "a") gives "Max(a)".
            if (string.IsNullOrEmpty(keyword))
            {
                return string.Empty;
            }
            return keyword + Format.Braced(content);
        }
        /// <summary>
        /// mettre la chaine entre un token
        /// </summary>
        /// <param name="s">chaine à encloser</param>
        /// <param name="x">token</param>
        /// <returns>chaine entourée par le token</returns>
        public static string Enclosed(string s, string x)
        {
            // Only s is checked. A null or empty token x concatenates as nothing, so Enclosed("a",
            // null) returns "a". Helper.ExtractParameters uses this method to wrap a match index
            // in a marker token.
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            return x + s + x;
        }
        /// <summary>
        /// concaténer deux chaines de caractères
        /// </summary>
        /// <param name="s0">chaine 1</param>
        /// <param name="s1">chaine 2</param>
        /// <returns>retourne la concaténation des chaines de caractères separées par un espace</returns>
        public static string Concat(string s0, string s1)
        {
            // Unlike the wrappers, this has no empty check: Concat("a", "") gives "a " with a
            // trailing space, and null parts concatenate as empty.
            return s0 + " " + s1;
        }
        /// <summary>
        /// mettre une chaine dans des espaces
        /// </summary>
        /// <param name="s">la chaine à transformer</param>
        /// <returns>la chaine entourée par des espaces</returns>
        public static string Spaced(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            return " " + s + " ";
        }
        /// <summary>
        /// mettre une chaine entre guillements
        /// </summary>
        /// <param name="s">la chaine à quoter</param>
        /// <returns>la chaine entourée par des guillements</returns>
        public static string DoubleQuote(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            return "\"" + s + "\"";
        }
        /// <summary>
        /// mettre une chaine entre quote
        /// </summary>
        /// <param name="s">la chaine à quoter</param>
        /// <returns>la chaine entourée par des quotes</returns>
        public static string SimpleQuote(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            return "\'" + s + "\'";
        }
        /// <summary>
        /// mettre une chaine entre balise start
        /// </summary>
        /// <param name="s">la chaine à encloser</param>
        /// <returns>la chaine entourée par des balises start</returns>
        public static string XmlStartTag(string s)
        {
            // No empty check here, so XmlStartTag("") yields "<>" and XmlEndTag("") yields "</>".
            return "<" + s + ">";
        }
        /// <summary>
        /// mettre une chaine entre balise end
        /// </summary>
        /// <param name="s">la chaine à encloser</param>
        /// <returns>la chaine entourée par des balises end</returns>
        public static string XmlEndTag(string s)
        {
            return "</" + s + ">";
        }
        /// <summary>
        /// supprimer tous les guillemets d'une chaine de caractères
        /// </summary>
        /// <param name="s">chaine de caractère à traiter</param>
        /// <returns>retourne la chaine sans double ni simple quote</returns>
        public static string RemoveQuote(string s)
        {
            // Both kinds of quote are removed entirely, so the order of the two calls does not
            // change the result. s must not be null, because Replace is called on it.
            return Format.RemoveSimpleQuote(Format.RemoveDoubleQuote(s));
        }
        /// <summary>
        /// supprimer tous les double guillemets d'une chaine de caractères
        /// </summary>
        /// <param name="s">chaine de caractère à traiter</param>
        /// <returns>retourne la chaine sans double quote</returns>
        public static string RemoveDoubleQuote(string s)
        {
            return s.Replace("\"", string.Empty);
        }
        /// <summary>
        /// supprimer tous les simple guillemets d'une chaine de caractères
        /// </summary>
        /// <param name="s">chaine de caractère à traiter</param>
        /// <returns>retourne la chaine sans simple quote</returns>
        public static string RemoveSimpleQuote(string s)
        {
            return s.Replace("'", string.Empty);
        }
        /// <summary>
        /// supprimer tous les parenthèss d'une chaine de caractères
        /// </summary>
        /// <param name="s">chaine de caractère à traiter</param>
        /// <returns>retourne la chaine sans parenthèse</returns>
        public static string RemoveBraces(string s)
        {
            // Every parenthesis is removed, balanced or not, so "f(a)(b" becomes "fab".
            return s.Replace("(", string.Empty).Replace(")", string.Empty);
        }
        /// <summary>
        /// remplacer le double guillemets par des simples guillemets
        /// </summary>
        /// <param name="s">chaine de caractère à transformer</param>
        /// <returns></returns>
        public static string DoubleToSimpleQuote(string s)
        {
            // Each double quote becomes one single quote, so the text say "hi" becomes say 'hi'.
            return s.Replace("\"", "\'");
        }
        /// <summary>
        /// transformer une paire en clause sql de compararaison
        /// </summary>
        /// <param name="key">tag</param>
        /// <param name="value">valeur à tester</param>
        /// <param name="keyValueSeparator">opérateur de comparaison si non vide</param>
        /// <returns>comprarateur sql pour une requête de recherche/filtrage</returns>
        public static string KeyValueClause(object key, object value, string keyValueSeparator)
        {
            // Booleans and numbers are written without quotes and anything else inside single
            // quotes. With key Layer and separator "=", the results are "Layer = True", "Layer =
            // 3" or "Layer = 'Walls'". The type checks come from Privilio.ObjectTools.Helper and run
            // in this order.
            if (Privilio.ObjectTools.Helper.IsBoolean(value))
            {
                return string.Format("{0} {1} {2}", key, keyValueSeparator, value.ToString());
            }
            // value.ToString() uses the current culture, so the double 2.5 is written as "2,5"
            // under a culture whose decimal separator is a comma.
            if (Privilio.ObjectTools.Helper.IsNumber(value))
            {
                return string.Format("{0} {1} {2}", key, keyValueSeparator, value.ToString());
            }
            // Text is quoted only when a separator is given, a quote inside it doubled. Booleans and
            // numbers skip this check, so with an empty separator they produce a double space, for
            // example "Layer  3".
            if (!string.IsNullOrEmpty(keyValueSeparator))
            {
                return string.Format("{0} {1} '{2}'", key, keyValueSeparator, value.ToString().Replace("'", "''"));
            }
            // With no separator the value follows the key after one space and is not quoted: key
            // Name and value Walls give "Name Walls".
            return string.Format("{0} {1}", key, value.ToString());
        }
        /// <summary>
        /// méthode statique de concaténation avec séparateur suivit d'un retour à la ligne
        /// </summary>
        /// <param name="strings">tableau de chaines de caractères à fusionner</param>
        /// <param name="separator">caractère séparateur (facultatif)</param>
        /// <returns></returns>
        public static string Concat(string[] strings, string separator = "\r\n")
        {
            string result = "";
            // Null or empty entries are skipped, and the separator follows every kept entry,
            // including the last. {"a", "", "b"} gives "a\r\nb\r\n", and an array of only empty
            // entries gives "".
            foreach (string s in strings)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    result = result + s + separator;
                }
            }
            return result;
        }
    }
}
