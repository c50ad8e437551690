/*
 * An earlier form of the Format, Convert and Helper classes of Format.cs, Convert.cs and Helper.cs,
 * which are the ones compiled: Privilio.csproj leaves this file out of the build.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Privilio.IO;
using Privilio.StringTools;
using Privilio.ObjectTools;


namespace Privilio.StringTools
{
    public class Format
    {
        /// <summary>
        /// Null or empty input gives an empty string rather than a bare "[]"; "x" gives "[x]".
        /// </summary>
        public static string Bracketed(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            return "[" + s + "]";
        }
        /// <summary>
        /// Wraps the text in round parentheses, so Braced("a, b") gives "(a, b)". Null or empty
        /// input gives an empty string.
        /// </summary>
        public static string Braced(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            return "(" + s + ")";
        }
        /// <summary>
        /// Builds call-like text: KeywordBraced("Max", "a, b") gives "Max(a, b)". An empty keyword
        /// gives an empty string. Empty content leaves the keyword alone because Braced returns an
        /// empty string.
        /// </summary>
        public static string KeywordBraced(string keyword, string content)
        {
            if (string.IsNullOrEmpty(keyword))
            {
                return string.Empty;
            }
            return keyword + Braced(content);
        }
        /// <summary>
        /// Puts x on both sides of s, so Enclosed("7", "|") gives "|7|". ExtractParameters builds
        /// the same wrapped text when it hides a quoted run and again when it restores it, so both
        /// calls must match.
        /// </summary>
        public static string Enclosed(string s, string x)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            return x + s + x;
        }
        /// <summary>
        /// Always inserts one space, even when either part is empty, so Concat("a", "") gives "a ".
        /// </summary>
        public static string Concat(string s0, string s1)
        {
            return s0 + " " + s1;
        }
        public static string Spaced(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            return " " + s + " ";
        }
        public static string DoubleQuote(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            return '"' + s + '"';
        }
        public static string SimpleQuote(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            return "\'" + s + "\'";
        }
        /// <summary>
        /// There is no empty check here, so XmlStartTag("") gives "&lt;&gt;".
        /// </summary>
        public static string XmlStartTag(string s)
        {
            return "<" + s + ">";
        }
        public static string XmlEndTag(string s)
        {
            return "</" + s + ">";
        }
        /// <summary>
        /// Removes every double quote and then every single quote. A null s throws because Replace
        /// is called on it.
        /// </summary>
        public static string RemoveQuote(string s)
        {
            return RemoveSimpleQuote(RemoveDoubleQuote(s));
        }
        public static string RemoveDoubleQuote(string s)
        {
            return s.Replace("\"", string.Empty);
        }
        public static string RemoveSimpleQuote(string s)
        {
            return s.Replace("\'", string.Empty);
        }
        public static string RemoveBraces(string s)
        {
            return s.Replace("(", string.Empty).Replace(")", string.Empty);
        }
        public static string DoubleToSimpleQuote(string s)
        {
            return s.Replace("\"", "\'");
        }
        public static string KeyValueClause(object key, object value, string keyValueSeparator)
        {
            // Values that ObjectTools.Helper.IsBoolean or IsNumber accept are written bare, as
            // key, separator and value joined by spaces.
            if (Privilio.ObjectTools.Helper.IsBoolean(value))
            {
                return
                    string.Format("{0} {1} {2}"
                    , key
                    , keyValueSeparator
                    , value
                    );
            }
            

            if (Privilio.ObjectTools.Helper.IsNumber(value))
            {
                return
                    string.Format("{0} {1} {2}"
                    , key
                    , keyValueSeparator
                    , value
                    );
            }

            // Other values get single quotes, and each inner single quote is doubled. Key Note,
            // separator = and value it's give "Note = 'it''s'".
            if (!string.IsNullOrEmpty(keyValueSeparator))
            {
                return
                    string.Format("{0} {1} '{2}'"
                    , key
                    , keyValueSeparator
                    , value.ToString().Replace("'", "''")
                    );
            }

            // With no separator, only a space stands between key and value, and the value is not
            // quoted.
            return
                string.Format("{0} {1}"
                , key
                , value.ToString()
                );
        }

        /// <summary>
        /// Null and empty items are skipped, and the separator follows each kept item, the last one
        /// included. {"a", "", "b"} gives a, separator, b, separator. An empty array gives an empty
        /// string.
        /// </summary>
        public static string Concat(string[] strings, string separator = "\r\n")
        {
            string s = "";
            foreach (string item in strings)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    s += item + separator;
                }
            }
            return s;
        }

    }


    public class Convert
    {
        /// <summary>
        /// StreamWriter encodes the text as UTF-8 by default. Flush moves the buffered text into
        /// the MemoryStream, and setting Position back to 0 lets the caller read from the start.
        /// Without either step, a reader would get no data.
        /// </summary>
        public static Stream ToStream(string s)
        {
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        public static decimal ToDecimal(object o)
        {
            if (o == null)
            {
                return decimal.Zero;
            }
            return System.Convert.ToDecimal(ToDouble(o.ToString()));
        }

        public static double ToDouble(object o)
        {
            if (o == null)
            {
                return 0;
            }
            return ToDouble(o.ToString());
        }

        public static double ToDouble(string s)
        {
            // Null and empty text give 0 instead of throwing.
            if (string.IsNullOrEmpty(s))
            {
                return 0;
            }

            // The current culture's currency and percent symbols are stripped first, so a percent
            // value such as "50%" parses as 50.
            s = s.Replace(System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol, string.Empty);
            s = s.Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.PercentSymbol, string.Empty);
            // When both '.' and ',' appear, whichever comes last is taken as the decimal point,
            // and every copy of the other is removed as a group separator. "1,234.56" becomes
            // "1234.56" and "1.234,56" becomes "1234,56".
            if (s.Contains(".") && s.Contains(","))
            {
                s = s.Replace(s.LastIndexOf('.') > s.LastIndexOf(',') ? "," : ".", string.Empty);
            }
            // Every remaining '.' or ',' then becomes the current culture's decimal separator. So
            // "1,5" and "1.5" both read as one and a half, and "1,234" reads as 1.234, not 1234.
            s = s.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            s = s.Replace(",", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

            try
            {
                double d = System.Convert.ToDouble(s);
                return d;
            }

            catch (Exception)
            {
                // If the culture-based conversion throws, the text is parsed again with the
                // invariant culture. An exception from this second parse goes to the caller.
                double d = double.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
                return d;
            }
        }

        /// <summary>
        /// Accepts "1" and "0", and "true" and "false" in any case. The null-conditional calls keep
        /// a null input from throwing here, and any other text is left to System.Convert.ToBoolean.
        /// </summary>
        public static bool ToBoolean(string input)
        {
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


    public class Helper
    {
        /// <summary>
        /// The same pattern is matched twice: first to reject text with no digit run, then to
        /// require that the first match covers the whole input. "+7" and "0,25" pass, while "7."
        /// and "1 000" fail. A null input throws from Regex.
        /// </summary>
        public static bool IsNumber(string input)
        {
            if (!System.Text.RegularExpressions.Regex.IsMatch(input, @"[-+]?(\d*[.,])?\d+", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                return false;
            }
            return
                System.Text.RegularExpressions.Regex.Match(input, @"[-+]?(\d*[.,])?\d+", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Value == input;
        }

        /// <summary>
        /// Returns false at the first character that is not a letter. An empty value has no such
        /// character and returns true.
        /// </summary>
        private bool IsAllAlphabetic(string value)
        {
            foreach (char c in value)
            {
                if (!Char.IsLetter(c))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns an empty string when key is absent. Otherwise it cuts at the last occurrence, so
        /// "x.tar.gz" with key "." gives "gz", or ".gz" when bIncludeKey is true.
        /// </summary>
        public static string SubStringAfterLast(string inputString, string key, bool bIncludeKey = false)
        {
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
        /// Cuts at the first occurrence instead of the last, so "x.tar.gz" with key "." gives
        /// "tar.gz".
        /// </summary>
        public static string SubStringAfter(string inputString, string key, bool bIncludeKey = false)
        {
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
        public static string SubStringBefore(string inputString, string key, bool bIncludeKey = false)
        {
            if (inputString.IndexOf(key) == -1)
            {
                return string.Empty;
            }
            // The key followed by the tail after its first occurrence is a suffix that can start
            // only at that first key, so replacing it leaves the head. "x=1=2" with key "=" gives
            // "x", or "x=" when the key is included.
            string after = SubStringAfter(inputString, key);
            return inputString.Replace(key + after, bIncludeKey ? key : string.Empty);
        }
        public static string SubString(string inputString, string from, string to)
        {
            string outputString = string.Empty;
            if (string.IsNullOrEmpty(inputString))
            {
                return outputString;
            }
            // Matching runs on a lower-cased copy while the cut comes from inputString, so case is
            // ignored but kept in the result. A from that is empty or not found starts the cut at
            // index 0.
            string lowerCasedInputString = inputString.ToLower();
            int fromIndex = 0;
            if (!string.IsNullOrEmpty(from))
            {
                fromIndex = lowerCasedInputString.IndexOf(from.ToLower());
            }
            if (fromIndex == -1)
            {
                fromIndex = 0;
            }
            int toIndex = inputString.Length;
            if (!string.IsNullOrEmpty(to))
            {
                // to is searched for from the start of from, so when both are the same text the
                // same character is found twice. "a'b'c" with "'" for both gives start 1 and end 1
                // + 1, returning just "'".
                toIndex = lowerCasedInputString.IndexOf(to.ToLower(), fromIndex);
            }
            if (fromIndex != -1 && toIndex != -1)
            {
                // Both delimiters stay in the result. "id: Abc;" with ":" and ";" gives start 2
                // and end 7 + 1 = 8, and returns ": Abc;". A to that is not found leaves the
                // result empty.
                toIndex += to?.Length ?? 0;
                outputString = inputString.Substring(fromIndex, toIndex - fromIndex);
            }
            return outputString;
        }
        public static string Extract(string inputString, string keyword, string start, string end)
        {
            string outputString = string.Empty;
            if (string.IsNullOrEmpty(inputString))
            {
                return outputString;
            }
            // Matching ignores case and the output keeps it. A keyword that is given but missing
            // returns an empty string; a keyword that is found moves the search start to just past
            // it.
            string lowerCasedInputString = inputString.ToLower();
            int fromIndex = 0;
            if (!string.IsNullOrEmpty(keyword))
            {
                if (!lowerCasedInputString.Contains(keyword.ToLower()))
                {
                    return outputString;
                }
                fromIndex = lowerCasedInputString.IndexOf(keyword.ToLower()) + keyword.Length;
            }
            // With no start delimiter, startIndex stays 0, so the cut begins at the start of the
            // input, not after the keyword.
            int startIndex = 0;
            if (!string.IsNullOrEmpty(start))
            {
                // startIndex ends just past the opening delimiter, and the closing one is searched
                // for from there, so neither delimiter is returned. "Style(Color = red)" with
                // keyword "style", "(" and ")" gives beginIndex 5, startIndex 6, endIndex 17 and
                // "Color = red". A missing opening delimiter leaves -1 and an empty result.
                startIndex = lowerCasedInputString.IndexOf(start.ToLower(), fromIndex);
                if (startIndex != -1)
                {
                    startIndex += start.Length;
                }
            }
            int endIndex = inputString.Length;
            if (!string.IsNullOrEmpty(end))
            {
                // Math.Max keeps the search start at 0 when startIndex is -1.
                endIndex = lowerCasedInputString.IndexOf(end.ToLower(), Math.Max(startIndex, 0));
            }
            if (startIndex != -1 && endIndex != -1)
            {
                outputString = inputString.Substring(startIndex, endIndex - startIndex);
            }
            return outputString;
        }
        public static bool Extract(string inputString, string keyword, string start, string end, string[] filters, out string outputString)
        {
            // Filters are removed one after another in array order. The result is true only when
            // text remains, and a null filters array throws.
            outputString = Extract(inputString, keyword, start, end);
            foreach (string filter in filters)
            {
                outputString = outputString.Replace(filter, string.Empty);
            }
            return !string.IsNullOrEmpty(outputString);
        }
        public static Dictionary<string, string> ExtractFormatedParameters(string inputString, string keyword, string start, string end)
        {
            Dictionary<string, string> myDictionary = new Dictionary<string, string>();
            string parameterNames = Extract(inputString, keyword, start, end);
            // Double quotes are removed before the split on ';', so quoting does not keep a ';'
            // inside a value from splitting it.
            parameterNames = parameterNames.Replace("\"", string.Empty);
            if (!string.IsNullOrEmpty(parameterNames))
            {
                string[] s0 = parameterNames.Split(';');
                foreach (string s1 in s0)
                {
                    if (s1.Contains("="))
                    {
                        string[] s = s1.Split('=');
                        // Only pieces with exactly one '=' are kept, so "a=b=c" is skipped. Keys
                        // and values are trimmed, and a repeated key keeps its last value.
                        if (s.Length == 2)
                        {
                            myDictionary[s[0].TrimStart().TrimEnd()] = s[1].TrimStart().TrimEnd();
                        }
                    }

                }
            }
            return myDictionary;
        }
        public static List<string> ExtractParameters(string inputString, string keyword, string start, string end)
        {
            List<string> myList = new List<string>();
            Dictionary<int, string> quotedStrings = new Dictionary<int, string>();

            // Commas inside double-quoted runs must not split parameters. So each run is swapped
            // for its match index between two copies of the marker text, the rest is split on ',',
            // and the runs are then put back.
            string parameterNames = Extract(inputString, keyword, start, end);
            if (!string.IsNullOrEmpty(parameterNames))
            {
                // Match indices are distinct positions, so Add never meets a duplicate key.
                foreach (System.Text.RegularExpressions.Match match in System.Text.RegularExpressions.Regex.Matches(parameterNames, @"""[^""]*"""))
                {
                    quotedStrings.Add(match.Index, match.Value);
                }
                foreach (KeyValuePair<int, string> pair in quotedStrings)
                {
                    // Replace changes every equal run, so when a quoted value repeats, later
                    // passes find nothing and all copies are restored from the first index.
                    parameterNames = parameterNames.Replace(pair.Value, Format.Enclosed(pair.Key.ToString(), "$£µcode&#zq"));
                }
                string[] s = parameterNames.Split(',');
                foreach (string parameterName in s)
                {
                    string parameter = parameterName;
                    if (parameter.Contains("$£µcode&#zq"))
                    {
                        // The index is read back with Extract, using the marker as both
                        // delimiters. For 1, "p,q" the run sits at index 3, so the text becomes 1,
                        // a comma, a space and the wrapped 3, and the pieces come out as "1" and "
                        // p,q".
                        int index = System.Convert.ToInt32(Extract(parameterName, null, "$£µcode&#zq", "$£µcode&#zq"));
                        if (quotedStrings.ContainsKey(index))
                        {
                            parameter = parameterName.Replace(Format.Enclosed(index.ToString(), "$£µcode&#zq"), quotedStrings[index]);
                        }
                    }
                    // Remaining double quotes are dropped, while spaces around each piece are
                    // kept.
                    myList.Add(parameter.Replace("\"", string.Empty));
                }
            }
            return myList;
        }
    }

}
