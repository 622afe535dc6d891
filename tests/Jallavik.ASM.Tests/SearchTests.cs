/*
 * Checks the query text that the search classes build. Each search kind turns the typed words into
 * a CONTAINS or FREETEXT condition with single quotes doubled. PropertySearch turns metadata
 * conditions into clauses whose form depends on the property's type. Every full command ends with
 * the same ORDER BY clause, and one check switches the thread culture to show that numbers are
 * written with a dot either way.
 */
using System.Globalization;
using System.Threading;
using Jallavik.ASM.AssetConfig;
using Xunit;

namespace Jallavik.ASM.Tests
{
    public class SearchTests
    {
        /// <summary>
        /// Follows the conditions of every full command, including a command with no search text.
        /// </summary>
        private const string Order = " ORDER BY Write DESC, Rank DESC";

        [Fact]
        public void EachSearchKindJoinsTheWordsItsOwnWay()
        {
            // All words are quoted and joined with AND, and the same condition is tried on the
            // contents and on DocTitle; o'car becomes o''car.
            Assert.EndsWith(" AND (CONTAINS('\"red\" AND \"o''car\"') OR CONTAINS(DocTitle, '\"red\" AND \"o''car\"'))" + Order,
                new AllSearch().GetCommand("red o'car", null));
            // Quotes the user typed around a word are dropped before the words are joined with OR.
            Assert.Contains("CONTAINS('\"red\" OR \"car\"')", new AnySearch().GetCommand("red \"car\"", null));
            Assert.Contains(" AND (CONTAINS('\"red car\"') OR CONTAINS(DocTitle, '\"red car\"'))", new ExactPhraseSearch().GetCommand("red car", null));
            Assert.Contains(" AND FREETEXT('red o''car')" + Order, new FreeTextSearch().GetCommand("red o'car", null));
            Assert.Contains("NOT CONTAINS(", new WithoutSearch().GetCommand("red", null));
            // Boolean text keeps the user's operators unquoted. The expected command is the base
            // SearchCommand output for empty text, followed by the condition and then the order
            // clause.
            Assert.Equal(new SearchCommand().GetCommand("", null) + " AND (CONTAINS('\"red\" and \"car\"') OR CONTAINS(DocTitle, '\"red\" and \"car\"'))" + Order,
                new BooleanSearch().GetCommand("red and car", null));
        }

        [Fact]
        public void EmptyTextKeepsOnlyTheScopeAndOrder()
        {
            string command = new AnySearch().GetCommand("", null);
            Assert.Contains("FROM SCOPE()", command);
            Assert.DoesNotContain(" AND (CONTAINS", command);
            Assert.EndsWith(Order, command);
        }

        [Fact]
        public void PropertyConditionsFollowTheMetadataType()
        {
            SearchMetaData title = new SearchMetaData { MetaDataName = "docTitle", CompareType = enComparision.notEquals, MetaDataLowValue = "it's" };
            Assert.Equal(" AND NOT CONTAINS(DocTitle, '\"it''s\"')", new PropertySearch().GetCommand(new[] { title }));

            SearchMetaData size = new SearchMetaData { MetaDataName = "size", CompareType = enComparision.lessThanGreaterThan, MetaDataLowValue = "10", MetaDataHighValue = "x" };
            // A range compares above the low value and below the high one. A high value that is
            // not a number is written as NULL.
            Assert.Equal(" AND ( Size  > 10 AND  Size  < NULL)", new PropertySearch().GetCommand(new[] { size }));

            SearchMetaData write = new SearchMetaData { MetaDataName = "write", CompareType = enComparision.greaterThanEquals, MetaDataLowValue = "2020-01-02" };
            // Dates are rewritten as year/month/day with a zero time. Month 13 cannot be parsed,
            // so the next check expects NULL.
            Assert.Contains(" AND ( Write  >= '2020/01/02 00:00:00')" + Order, new AllSearch().GetCommand("", new[] { write }));
            write.MetaDataLowValue = "2020-13-02";
            Assert.Equal(" AND ( Write  >= NULL)", new PropertySearch().GetCommand(new[] { write }));

            SearchMetaData author = new SearchMetaData { MetaDataName = "docAuthor", CompareType = enComparision.Equals, MetaDataLowValue = "Ann" };
            // Several conditions are joined in the order given, each one starting with AND.
            Assert.Equal(" AND NOT CONTAINS(DocTitle, '\"it''s\"') AND CONTAINS(DocAuthor,'\"Ann\"')", new PropertySearch().GetCommand(new[] { title, author }));

            SearchMetaData score = new SearchMetaData { MetaDataName = "Score", CompareType = enComparision.lessThanOrGreaterThanEquals, MetaDataLowValue = "1.5", MetaDataHighValue = "9.5" };
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under a culture that writes 1,5 the number must still come out as 1.5. The finally
            // block restores the culture so that later tests are unaffected.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(" AND ( Score >= 1.5 AND Score <= 9.5)", new PropertySearch().GetCommand(new[] { score }));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            // No conditions give an empty string rather than a dangling AND.
            Assert.Equal("", new PropertySearch().GetCommand(null));
        }
    }
}
