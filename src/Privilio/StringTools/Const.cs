/*
 * String constants for punctuation, separators, boolean and keyword spellings, and comparison
 * operators.
 */
namespace Privilio.StringTools
{
    public class Const
    {
        public const string Empty = "";
        public const string Wildcard = "*";
        public const string QuestionMark = "?";
        public const string Pipe = "|";
        public const string Tab = "\t";
        public const string ExclamationMark = "!";
        public const string Ampersand = "&";
        public const string Comma = ",";
        public const string Dot = ".";
        public const string Colon = ":";
        public const string SemiColon = ";";
        public const string Percent = "%";
        /// <summary>
        /// Go by the values: Braces is "()", ParenthesisOpen and ParenthesisClose hold curly
        /// braces, and BraceOpen and BraceClose hold round parentheses.
        /// </summary>
        public const string Braces = "()";
        public const string ParenthesisOpen = "{";
        public const string ParenthesisClose = "}";
        public const string BraceOpen = "(";
        public const string BraceClose = ")";
        public const string CrLf = "\r\n";
        /// <summary>
        /// LfCr holds the two characters in the reverse order of CrLf.
        /// </summary>
        public const string LfCr = "\n\r";
        public const string SimpleQuote = "'";
        public const string DoubleQuote = "\""; 
        public const string WhiteSpace = " ";
        public const string BackSlatch = "\\";
        public const string Slatch = "/";

        #region Keywords

        public const string And = "AND";
        public const string Or = "OR";
        public const string Succeed = "SUCCEED";
        public const string Failed = "FAILED";

        /// <summary>
        /// Each boolean spelling is kept in upper, lower and capitalized case so that comparisons
        /// can match exact case.
        /// </summary>
        public const string TrueUpperCase = "TRUE";
        public const string FalseUpperCase = "FALSE";
        public const string TrueLowerCase = "true";
        public const string FalseLowerCase = "false";
        public const string TrueCamelCase = "True";
        public const string FalseCamelCase = "False";
        public const string Null = "null";
        public const string One = "1";
        public const string Zero = "0";
        public const string Underscore = "_";
        public const string MinusSign = "-";
        public const string PlusSign = "+";
        public const string EqualSign = "=";
        public const string MultiplySign = "*";
        public const string DivideSign = "/";
        /// <summary>
        /// SQL-style comparison operators; "&lt;&gt;" stands for not-equal.
        /// </summary>
        public const string NotEqualSign = "<>";
        public const string StrictlySuperiorSign = ">";
        public const string StrictlyInferiorSign = "<";
        public const string InferiorOrEqualSign = "<=";
        public const string SuperiorOrEqualSign = ">=";
        public const string Fra = "FRA";

        public const string Encode = "$£µcode&#zq";

        #endregion
    }
}
