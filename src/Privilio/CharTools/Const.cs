/*
 * Named character constants for separators, quotes, parentheses, slashes and wildcards, so that
 * delimiter characters can be referred to by name.
 */
namespace Privilio.CharTools
{
    public class Const
    {
        public const char Underscore = '_';
        public const char Pipe = '|';
        /// <summary>
        /// Lf is the line feed alone, not the carriage return and line feed pair that Format.Concat
        /// uses as its default separator.
        /// </summary>
        public const char Lf = '\n';
        public const char Tab = '\t';
        public const char SemiColon = ';';
        public const char Dot = '.';
        public const char Comma = ',';
        public const char OpenBrace = '(';
        public const char CloseBrace = ')';
        public const char SimpleQuote = '\'';
        public const char DoubleQuote = '"';
        public const char Ampersand = '&';
        public const char Slatch = '/';
        public const char BackSlatch = '\\';
        public const char Wildcard = '*';
        public const char EqualSign = '=';
        public const char QuestionMark = '?';
    }
}
