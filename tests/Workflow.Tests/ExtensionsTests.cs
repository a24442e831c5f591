using BraroTro;
using Xunit;

namespace Workflow.Tests
{
    public class ExtensionsTests
    {
        [Fact]
        public void NumbersAndDatesParseWithEitherSeparator()
        {
            Assert.Equal(1.5M, "1,5".GetDecimal(System.Globalization.CultureInfo.GetCultureInfo("de-DE")));
            Assert.Equal(1.5M, "1.5".GetDecimal(System.Globalization.CultureInfo.GetCultureInfo("de-DE")));
            Assert.Equal(2.25M, "2,25".GetDecimal(System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(0M, "abc".GetDecimal());
            Assert.True("3.5".IsDecimal());
            Assert.Equal(7, "x".GetInteger(7));
            Assert.Equal(new System.DateTime(2026, 12, 10), "10.12.2026".GetDate("dd.MM.yyyy"));
            Assert.Null("32.12.2026".GetDate("dd.MM.yyyy"));
            Assert.True("2019-01-21T11:18:09.8097089".IsXmlDate());
        }

        [Fact]
        public void SplitsKeepQuotesAndBrackets()
        {
            Assert.Equal(new[] { "Left(\"a,b\", 1)", "\"x,y\"", "3" }, "Left(\"a,b\", 1), \"x,y\", 3".SplitScriptMode(","));
            Assert.Equal(new[] { "a;b", "c", "" }, "\"a;b\";c;".SplitCsvMode(";"));
            Assert.Equal(new[] { "\"a;b\"", "c" }, "\"a;b\";c".SplitCsvMode(";", false));
        }

        [Fact]
        public void MatchPatternFollowsLikeRules()
        {
            Assert.True("Rechnung_2026.pdf".MatchPattern("rechnung_*.PDF"));
            Assert.True("A7".MatchPattern("?#"));
            Assert.False("AB".MatchPattern("?#"));
            Assert.True("b1".MatchPattern("[a-c]#"));
            Assert.False("d1".MatchPattern("[a-c]#"));
            Assert.True("d1".MatchPattern("[!a-c]1"));
            Assert.True("a.b".MatchPattern("a.b"));
            Assert.False("axb".MatchPattern("a.b"));
        }

        [Fact]
        public void ReplaceIgnoreCaseReplacesFirstOrAll()
        {
            Assert.Equal("x-abc-ABC", "abc-abc-ABC".ReplaceIgnoreCase("ABC", "x"));
            Assert.Equal("x-x-x", "abc-abc-ABC".ReplaceIgnoreCaseAll("abc", "x"));
            Assert.Equal("aa", "a".ReplaceIgnoreCaseAll("a", "aa"));
        }
    }
}
