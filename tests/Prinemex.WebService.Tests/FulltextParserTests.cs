/*
 * Feeds search strings to a FulltextParser built for SQL Server or for Oracle and checks the
 * rewritten text. The bool chooses AND or OR as the joiner between bare words.
 */
using System.Text.RegularExpressions;
using Prinemex.Database;
using Prinemex.WebService.Search.Impl;
using Xunit;

namespace Prinemex.WebService.Tests
{
    /// <summary>The full-text search value is rewritten for the server's database before the search runs.</summary>
    public class FulltextParserTests
    {
        [Fact]
        public void SqlServerQuotesEachWordAndJoinsThemWithTheDefaultOperator()
        {
            var parser = new FulltextParser(DatabaseManagementSystem.MSSQL);

            // The double space yields no empty word.
            Assert.Equal("\"invoice\" AND \"paid\"", parser.Parse("invoice  paid", true));
            Assert.Equal("\"invoice\" OR \"paid\"", parser.Parse("invoice paid", false));
            // Parentheses and an explicit operator are kept, with spaces around them.
            Assert.Equal("( \"a\" OR \"b\" ) AND \"c\"", parser.Parse("(a OR b) AND c", true));
            Assert.Equal("\"exact phrase\"", parser.Parse("\"exact phrase\"", true));
        }

        [Fact]
        public void OracleTurnsWildcardsIntoSqlOnesAndUnquotesPhrases()
        {
            var parser = new FulltextParser(DatabaseManagementSystem.Oracle);

            // Runs of spaces are collapsed before comparing, so only the words and the % and _
            // wildcards are checked.
            Assert.Equal("inv% AND 20_0", Regex.Replace(parser.Parse("inv* 20?0", true), " +", " "));
            Assert.Equal("exact phrase", parser.Parse("\"exact phrase\"", true));
        }
    }
}
