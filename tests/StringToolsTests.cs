/*
 * Pins down the behaviour of the Privilio string helpers. These cover keyword and delimiter
 * extraction in Helper, number and boolean reading in Convert and ObjectTools.Helper, and enum
 * parsing. They also cover the Format wrappers that build bracketed text and filter clauses. Each
 * group has tests for ordinary input and for empty, absent or unreadable input.
 */
using System;
using System.Globalization;
using System.Threading;
using Privilio.StringTools;
using Xunit;

namespace Tests
{
    public class StringToolsTests
    {
        // Keyword expressions
        [Fact]
        public void ParsesKeywordExpressions()
        {
            // The keyword is matched without regard to case, and the text between the delimiters
            // comes back as is.
            Assert.Equal("a, b", Helper.Extract("Foo(a, b) tail", "foo", "(", ")"));
            // Commas inside double quotes do not split and the quotes are dropped. The space after
            // a separating comma is kept, as in " c".
            Assert.Equal(new[] { "x,y", " c" }, Helper.ExtractParameters("Name(\"x,y\", c)", "name", "(", ")"));
            // Pairs are split on ';' and '=', then trimmed and unquoted into a dictionary.
            var styles = Helper.ExtractFormatedParameters("Style(Color = \"red\"; Width = 2)", "style", "(", ")");
            Assert.Equal("red", styles["Color"]);
            Assert.Equal("2", styles["Width"]);
            Assert.Equal("c", Helper.SubStringAfterLast("a/b/c", "/"));
            Assert.Equal("b/c", Helper.SubStringAfter("a/b/c", "/"));
            Assert.Equal("a", Helper.SubStringBefore("a/b/c", "/"));
            // SubString keeps both delimiters, unlike Extract.
            Assert.Equal("(abc)", Helper.SubString("Name(abc) tail", "(", ")"));
        }

        [Fact]
        public void ExtractGivesEmptyWhenKeywordOrDelimiterIsAbsent()
        {
            Assert.Equal(string.Empty, Helper.Extract("Foo(a)", "bar", "(", ")"));
            Assert.Equal(string.Empty, Helper.Extract("Foo a)", "foo", "(", ")"));
            Assert.Equal(string.Empty, Helper.Extract("Foo(a", "foo", "(", ")"));
            // The first closing delimiter ends the content, so "Foo() tail)" gives empty text
            // rather than ") tail".
            Assert.Equal(string.Empty, Helper.Extract("Foo() tail)", "foo", "(", ")"));
            Assert.Equal(string.Empty, Helper.Extract("Foo(", "foo", "(", ")"));
            Assert.Equal(string.Empty, Helper.SubStringAfter("abc", "/"));
            string output;
            Assert.False(Helper.Extract("Foo(ab)", "foo", "(", ")", new[] { "a", "b" }, out output));
        }

        [Fact]
        public void CutsKeepTheTextAroundTheirKeys()
        {
            // The true flag keeps the key in the result.
            Assert.Equal("a/", Helper.SubStringBefore("a/b/c", "/", true));
            // An empty or null closing delimiter takes everything from the opening one to the end.
            Assert.Equal("(abc) tail", Helper.SubString("Name(abc) tail", "(", ""));
            Assert.Equal("(abc) tail", Helper.SubString("Name(abc) tail", "(", null));
            // Quotes are removed wherever they stand in a parameter, and commas between them still
            // do not split.
            Assert.Equal(new[] { "xa,b", " c" }, Helper.ExtractParameters("Name(x\"a,b\", c)", "name", "(", ")"));
        }

        /// <summary>
        /// A sign, a dot or comma separator and no leading digit are allowed. A trailing separator,
        /// an exponent or empty text are not.
        /// </summary>
        [Theory]
        [InlineData("-3,5", true)]
        [InlineData(".5", true)]
        [InlineData("42", true)]
        [InlineData("3.", false)]
        [InlineData("1e5", false)]
        [InlineData("", false)]
        public void IsNumberAcceptsPlainNumbersOnly(string input, bool expected)
        {
            Assert.Equal(expected, Helper.IsNumber(input));
        }

        // Text conversion
        [Fact]
        public void ConvertsText()
        {
            Assert.Equal(12.5, Privilio.StringTools.Convert.ToDouble("12.5"));
            // Boolean text accepts "1" and ignores case.
            Assert.True(Privilio.StringTools.Convert.ToBoolean("1"));
            Assert.False(Privilio.StringTools.Convert.ToBoolean("FALSE"));
            // Enum names are trimmed and matched without regard to case.
            Assert.Equal(DayOfWeek.Friday, EnumUtils.ParseEnum(" friday ", DayOfWeek.Monday));
            // The object-based check accepts numeric text with a comma and boxed numbers, but not
            // a bool.
            Assert.True(Privilio.ObjectTools.Helper.IsNumber("3,5"));
            Assert.True(Privilio.ObjectTools.Helper.IsNumber(2.5m));
            Assert.False(Privilio.ObjectTools.Helper.IsNumber(true));
            Assert.True(Privilio.ObjectTools.Helper.IsBoolean(false));
            // StreamReader decodes as UTF-8 unless the stream starts with another byte order mark.
            // The accented letters therefore come back only if ToStream writes bytes it can read
            // that way.
            using (var reader = new System.IO.StreamReader(Privilio.StringTools.Convert.ToStream("été")))
            {
                Assert.Equal("été", reader.ReadToEnd());
            }
        }

        [Fact]
        public void ToDoubleReadsDotAndCommaUnderACommaCulture()
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            try
            {
                // Under a culture with comma decimals, both separators still read as decimal. When
                // both appear, the later one is the decimal point and the earlier one groups
                // thousands, so both forms give 1234.5.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                Assert.Equal(12.5, Privilio.StringTools.Convert.ToDouble("12.5"));
                Assert.Equal(12.5, Privilio.StringTools.Convert.ToDouble("12,5"));
                Assert.Equal(1234.5, Privilio.StringTools.Convert.ToDouble("1,234.5"));
                Assert.Equal(1234.5, Privilio.StringTools.Convert.ToDouble("1.234,5"));
                // Null reads as zero rather than failing.
                Assert.Equal(0.0, Privilio.StringTools.Convert.ToDouble((object)null));
            }
            finally
            {
                // The culture belongs to the thread, which the test runner may reuse, so it is
                // restored.
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void ConversionsRejectWhatTheyCannotRead()
        {
            Assert.Equal(DayOfWeek.Monday, EnumUtils.ParseEnum("Someday", DayOfWeek.Monday));
            // Numeric text is not taken as a value even though 2 is a defined DayOfWeek number, so
            // the default comes back.
            Assert.Equal(DayOfWeek.Monday, EnumUtils.ParseEnum("2", DayOfWeek.Monday));
            // With an int default the type argument is not an enum, and the call throws.
            Assert.Throws<ArgumentException>(() => EnumUtils.ParseEnum("1", 0));
            Assert.Throws<FormatException>(() => Privilio.StringTools.Convert.ToBoolean("yes"));
            Assert.Throws<FormatException>(() => Privilio.StringTools.Convert.ToDouble("abc"));
        }

        // Decorations and filter clauses
        [Fact]
        public void DecoratesText()
        {
            Assert.Equal("[a]", Format.Bracketed("a"));
            Assert.Equal("Max(a)", Format.KeywordBraced("Max", "a"));
            Assert.Equal("$0$", Format.Enclosed("0", "$"));
            Assert.Equal("<b>x</b>", Format.XmlStartTag("b") + "x" + Format.XmlEndTag("b"));
            // Quotes of both kinds are removed first, giving "f (ab)", and then the parentheses,
            // giving "f ab".
            Assert.Equal("f ab", Format.RemoveBraces(Format.RemoveQuote("f (\"a\"'b')")));
            // Empty and null items are skipped, and each kept item ends with CRLF.
            Assert.Equal("a\r\nb\r\n", Format.Concat(new[] { "a", "", null, "b" }));
        }

        [Fact]
        public void WrappersDropEmptyInput()
        {
            Assert.Equal(string.Empty, Format.Bracketed(""));
            Assert.Equal(string.Empty, Format.Braced(null));
            // An empty argument leaves the bare keyword, and an empty keyword leaves nothing.
            Assert.Equal("Max", Format.KeywordBraced("Max", ""));
            Assert.Equal(string.Empty, Format.KeywordBraced("", "a"));
            Assert.Equal(string.Empty, Format.DoubleQuote(""));
            Assert.Equal(string.Empty, Format.Concat(new[] { "", null }));
        }

        [Fact]
        public void KeyValueClauseQuotesTextOnly()
        {
            // Booleans, numbers and numeric text go unquoted, while other text is single-quoted.
            Assert.Equal("Layer = True", Format.KeyValueClause("Layer", true, "="));
            Assert.Equal("Layer = 3", Format.KeyValueClause("Layer", 3, "="));
            Assert.Equal("Layer = 3", Format.KeyValueClause("Layer", "3", "="));
            Assert.Equal("Layer = 'Walls'", Format.KeyValueClause("Layer", "Walls", "="));
            // An embedded single quote is doubled, as SQL string literals require.
            Assert.Equal("Name = 'l''atelier'", Format.KeyValueClause("Name", "l'atelier", "="));
            // An empty operator joins key and value with one space and no quotes.
            Assert.Equal("Name Walls", Format.KeyValueClause("Name", "Walls", ""));
        }
    }
}
