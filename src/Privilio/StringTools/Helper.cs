/*
 * Finds and cuts substrings in keyword expressions such as Name(a, b) or Style(k = v; k2 = v2),
 * and tests whether text is a plain number. Searches run on a lower-cased copy while the result is
 * cut from the original, so matching ignores case but the returned text keeps its casing. Extract
 * is the core step: the parameter parsers call it with their start and end delimiters, such as
 * "(" and ")", to get the text inside the first pair after the keyword, then split that text on
 * ';' or ','. The class holds no state.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
namespace Privilio.StringTools
{
    public class Helper
    {
        public static bool IsNumber(string input)
        {
            // The pattern is an optional sign, an optional integer part ending in '.' or ',', and
            // at least one final digit. The whole input must equal the first match, so "-3,5" and
            // ".5" are numbers, while "3.", "1e5", "1.2.3" and "" are not. The input must not be
            // null.
            Regex regex = new Regex(RegExpression.Number, RegexOptions.IgnoreCase);
            if (!regex.IsMatch(input))
            {
                return false;
            }
            return regex.Match(input).Value == input;
        }
        /// <summary>
        /// la chaine est t'elle composée uniquement de symboles alphabétiques
        /// </summary>
        /// <param name="value">chaine à tester</param>
        /// <returns></returns>
        private bool IsAllAlphabetic(string value)
        {
            // An empty string passes because the loop never runs. char.IsLetter also accepts
            // accented and non-Latin letters.
            for (int i = 0; i < value.Length; i++)
            {
                if (!char.IsLetter(value[i]))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// opérateur de chaine - sous chaine après le dernier chaine entrée
        /// </summary>
        /// <param name="inputString">chaine de caractère à traiter</param>
        /// <param name="key">sous chaine limite</param>
        /// <param name="bIncludeKey">drapeau - inclusion ou non</param>
        /// <returns>la sous chaine après le ou les sous chaine limites</returns>
        public static string SubStringAfterLast(string inputString, string key, bool bIncludeKey = false)
        {
            // A missing key yields an empty string. Otherwise the cut is made at the last
            // occurrence: "a/b/c" with key "/" gives "c", or "/c" when bIncludeKey is true.
            if (inputString.IndexOf(key) == -1)
            {
                return string.Empty;
            }
            if (bIncludeKey)
            {
                return inputString.Substring(inputString.LastIndexOf(key));
            }
            return inputString.Substring(inputString.LastIndexOf(key) + key.Length);
        }
        /// <summary>
        /// opérateur de chaine - sous chaine après chaine entrée
        /// </summary>
        /// <param name="inputString">chaine de caractère à traiter</param>
        /// <param name="key">sous chaine limite</param>
        /// <param name="bIncludeKey">drapeau - inclusion ou non</param>
        /// <returns>la sous chaine après le ou les sous chaine limites</returns>
        public static string SubStringAfter(string inputString, string key, bool bIncludeKey = false)
        {
            // Works like SubStringAfterLast but cuts at the first occurrence: "a/b/c" gives "b/c",
            // or "/b/c" with the key included.
            if (inputString.IndexOf(key) == -1)
            {
                return string.Empty;
            }
            if (bIncludeKey)
            {
                return inputString.Substring(inputString.IndexOf(key));
            }
            return inputString.Substring(inputString.IndexOf(key) + key.Length);
        }
        /// <summary>
        /// opérateur de chaine - sous chaine avant chaine entrée
        /// </summary>
        /// <param name="inputString">chaine de caractère à traiter</param>
        /// <param name="key">sous chaine limite</param>
        /// <param name="bIncludeKey">drapeau - inclusion ou non</param>
        /// <returns>la sous chaine avant le ou les sous chaine limites</returns>
        public static string SubStringBefore(string inputString, string key, bool bIncludeKey = false)
        {
            if (inputString.IndexOf(key) == -1)
            {
                return string.Empty;
            }
            // The head is found by replacing the key plus the tail in the input, by the key itself
            // when it is included. For "a/b/c" the tail is "b/c", so "/b/c" goes and "a" remains.
            string end = Helper.SubStringAfter(inputString, key);
            return inputString.Replace(key + end, bIncludeKey ? key : string.Empty);
        }
        /// <summary>
        /// extraire la sous chaine comprise entre deux sous chaine from et to
        /// </summary>
        /// <param name="inputString">chaine de caractère à traiter</param>
        /// <param name="from">sous chaine de début</param>
        /// <param name="to">sous chaine de fin</param>
        /// <returns>sous chaine délimitée par les des chaine from et to non inclues</returns>
        public static string SubString(string inputString, string from, string to)
        {
            string result = string.Empty;
            if (string.IsNullOrEmpty(inputString))
            {
                return result;
            }
            // Searches use the lower-cased copy, and the cut is taken from inputString so its case
            // is kept. If from is empty or not found, the cut starts at index 0.
            string lowerCasedInput = inputString.ToLower();
            int startKeyIndex = 0;
            if (!string.IsNullOrEmpty(from))
            {
                startKeyIndex = lowerCasedInput.IndexOf(from.ToLower());
            }
            if (startKeyIndex == -1)
            {
                startKeyIndex = 0;
            }
            int endKeyIndex = inputString.Length;
            if (!string.IsNullOrEmpty(to))
            {
                // to is searched for from the start of from onward, so a to that comes before from
                // is ignored. If to is not found, the result stays empty.
                endKeyIndex = lowerCasedInput.IndexOf(to.ToLower(), startKeyIndex);
            }
            if (startKeyIndex != -1 && endKeyIndex != -1)
            {
                // The end index moves past to, so both delimiters are kept. "Name(abc) tail" with
                // "(" and ")" gives start 4 and end 8 + 1 = 9, and returns "(abc)".
                endKeyIndex += to?.Length ?? 0;
                result = inputString.Substring(startKeyIndex, endKeyIndex - startKeyIndex);
            }
            return result;
        }
        /// <summary>
        /// extraire une sous chaine entre la position d'un un mot-clef et deux sous chaines begin et end
        /// </summary>
        /// <param name="inputString">chaine de caractère à traiter</param>
        /// <param name="keyword">mot-clef à partir duquel on extrait la sous chaine</param>
        /// <param name="start">premier délimiteur</param>
        /// <param name="end">deuxième délimiteur</param>
        /// <returns>sous chaine entre deux délimiteurs à partir de la position d'un mot-clef</returns>
        public static string Extract(string inputString, string keyword, string start, string end)
        {
            string result = string.Empty;
            if (string.IsNullOrEmpty(inputString))
            {
                return result;
            }
            // As in SubString, matching uses the lower-cased copy and the cut comes from the
            // original. A keyword that is given but absent returns an empty string; when it is
            // present, the search starts just after it.
            string lowerCasedInput = inputString.ToLower();
            int beginIndex = 0;
            if (!string.IsNullOrEmpty(keyword))
            {
                if (!lowerCasedInput.Contains(keyword.ToLower()))
                {
                    return result;
                }
                beginIndex = lowerCasedInput.IndexOf(keyword.ToLower()) + keyword.Length;
            }
            int startIndex = 0;
            if (!string.IsNullOrEmpty(start))
            {
                // startIndex points just past the opening delimiter and endIndex at the closing one,
                // which is searched for from startIndex, so neither delimiter is returned. "Foo(a, b)"
                // with keyword "foo", "(" and ")" gives beginIndex 3, startIndex 4, endIndex 8 and
                // the result "a, b". An absent opening delimiter leaves startIndex at -1, so the
                // result is empty.
                startIndex = lowerCasedInput.IndexOf(start.ToLower(), beginIndex);
                if (startIndex != -1)
                {
                    startIndex += start.Length;
                }
            }
            // Without an end delimiter the result runs to the end of the input.
            int endIndex = inputString.Length;
            if (!string.IsNullOrEmpty(end))
            {
                endIndex = lowerCasedInput.IndexOf(end.ToLower(), Math.Max(startIndex, 0));
            }
            if (startIndex != -1 && endIndex != -1)
            {
                result = inputString.Substring(startIndex, endIndex - startIndex);
            }
            return result;
        }
        /// <summary>
        /// extraire une sous chaine entre la position d'un un mot-clef et deux sous chaines begin et end puis remplacer les sous chaines filters
        /// </summary>
        /// <param name="inputString">chaine de caractère à traiter</param>
        /// <param name="keyword">mot-clef à partir duquel on extrait la sous chaine</param>
        /// <param name="start">premier délimiteur</param>
        /// <param name="end">deuxième délimiteur</param>
        /// <param name="filters">tableau de chaines de caractères devant être remplacées par des chaines vides</param>
        /// <param name="outputString">sortie de la fonction après remplacement des filtres</param>
        /// <returns>sous chaine entre deux délimiteurs à partir de la position d'un mot-clef filtrées</returns>
        public static bool Extract(string inputString, string keyword, string start, string end, string[] filters, out string outputString)
        {
            // Each filter is removed from the extracted text in array order, so a later filter can
            // match text left by an earlier removal. The result is true only when some text
            // remains. filters must not be null.
            outputString = Helper.Extract(inputString, keyword, start, end);
            foreach (string filter in filters)
            {
                outputString = outputString.Replace(filter, string.Empty);
            }
            return !string.IsNullOrEmpty(outputString);
        }
        /// <summary>
        /// extraire des paires clef/valeurs d'une chaine de la forme words(key0 = value0; key1 = value1; key2 = value2) format retourné par la méthode Parameters()
        /// </summary>
        /// <param name="inputString">chaine de caractère à traiter</param>
        /// <param name="keyword">mot-clef à partir duquel on extrait la sous chaine</param>
        /// <param name="start">premier délimiteur</param>
        /// <param name="end">deuxième délimiteur</param>
        /// <returns>listes de paires key - value</returns>
        public static Dictionary<string, string> ExtractFormatedParameters(string inputString, string keyword, string start, string end)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            // Takes the text inside the first start and end delimiters after the keyword. All double
            // quotes are dropped before splitting on ';', so a ';' inside a quoted value still
            // splits it.
            string parameterText = Helper.Extract(inputString, keyword, start, end);
            parameterText = parameterText.Replace("\"", string.Empty);
            if (!string.IsNullOrEmpty(parameterText))
            {
                string[] parameters = parameterText.Split(';');
                foreach (string p in parameters)
                {
                    // Pieces with no '=' or with more than one are skipped. Keys and values are
                    // trimmed of white space, so Style(Color = "red"; Width = 2) gives Color
                    // mapped to red and Width mapped to 2. A repeated key keeps its last value.
                    if (p.Contains("="))
                    {
                        string[] split = p.Split('=');
                        if (split.Length == 2)
                        {
                            result[split[0].TrimStart().TrimEnd()] = split[1].TrimStart().TrimEnd();
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// extraire des paires clef/valeurs d'une chaine de la forme words(key0, key1, key2) format retourné par la méthode Paramaters()
        /// </summary>
        /// <param name="inputString">chaine de caractère à traiter</param>
        /// <param name="keyword">mot-clef à partir duquel on extrait la sous chaine</param>
        /// <param name="start">premier délimiteur</param>
        /// <param name="end">deuxième délimiteur</param>
        /// <returns>listes de paires key - value</returns>
        public static List<string> ExtractParameters(string inputString, string keyword, string start, string end)
        {
            List<string> result = new List<string>();
            Dictionary<int, string> quotedStrings = new Dictionary<int, string>();
            // Quoted values may contain commas, so before splitting, each quoted run is replaced
            // by its match index wrapped in the marker token, and restored afterwards.
            string parameterText = Helper.Extract(inputString, keyword, start, end);
            if (!string.IsNullOrEmpty(parameterText))
            {
                // Match indices are distinct positions in parameterText, so they can serve as
                // dictionary keys.
                MatchCollection matches = Regex.Matches(parameterText, "\"[^\"]*\"");
                foreach (Match match in matches)
                {
                    quotedStrings.Add(match.Index, match.Value);
                }
                foreach (KeyValuePair<int, string> quoted in quotedStrings)
                {
                    // Replace acts on every equal quoted value, so a repeated value is replaced on
                    // its first pass, later passes find nothing, and every copy is restored from
                    // the first index.
                    parameterText = parameterText.Replace(quoted.Value, Format.Enclosed(quoted.Key.ToString(), Const.Encode));
                }
                string[] parameters = parameterText.Split(',');
                for (int i = 0; i < parameters.Length; i++)
                {
                    string p = parameters[i];
                    if (p.Contains(Const.Encode))
                    {
                        // The index between the markers gives back the quoted run, and the text
                        // around it stays. The text "a,b", c becomes the wrapped 0 and " c", which
                        // gives a,b and " c".
                        int index = System.Convert.ToInt32(Helper.Extract(p, null, Const.Encode, Const.Encode));
                        if (quotedStrings.ContainsKey(index))
                        {
                            p = p.Replace(Format.Enclosed(index.ToString(), Const.Encode), quotedStrings[index]);
                        }
                    }
                    // Remaining double quotes are dropped, but spaces around parameters that were
                    // not quoted are kept.
                    result.Add(p.Replace("\"", string.Empty));
                }
            }
            return result;
        }
    }
}
