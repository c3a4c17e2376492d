/*
 * Checks ParseUtils in two ways: a list of CheckData round-tripped through MiniJSON, and typed
 * reads from a decoded dictionary. The reads convert compatible values, for example the string
 * "12" to the int 12 and the number 7 to "7". They return the caller's default when a key is
 * missing or the value cannot become the requested type.
 */
using System.Collections.Generic;
using Common;
using Xunit;

namespace Match3Museum.Tests
{
    public class ParseUtilsTests
    {
        [Fact]
        public void ARepositoryListComesBackThroughJson()
        {
            var checks = new List<CheckData>
            {
                new CheckData { name = "level", value = 12, compare = "GreaterThanOrEquals", selection = string.Empty, valueType = "int" },
                new CheckData { name = "bought_interactibles", value = new List<object> { "fountain", "statue" }, compare = string.Empty, selection = "any", valueType = "list" }
            };
            var saved = new Dictionary<string, object>();
            // The list is written under the "conditions" key of the dictionary.
            ParseUtils.SerializeRepositoriesList("conditions", saved, checks);

            // Encoding and then decoding gives the parser the value types MiniJSON produces rather
            // than the original objects, as real saves do.
            var loaded = (Dictionary<string, object>) MiniJSON.jsonDecode(MiniJSON.jsonEncode(saved));
            var parsed = ParseUtils.ParseRepositoriesList<CheckData>("conditions", loaded);

            Assert.Equal(2, parsed.Count);
            Assert.Equal("level", parsed[0].name);
            Assert.Equal(12, parsed[0].value);
            Assert.Equal("GreaterThanOrEquals", parsed[0].compare);
            Assert.Equal("int", parsed[0].valueType);
            Assert.Equal("bought_interactibles", parsed[1].name);
            Assert.Equal(new List<object> { "fountain", "statue" }, (List<object>) parsed[1].value);
            Assert.Equal("any", parsed[1].selection);
        }

        [Fact]
        public void AMissingOrMistypedKeyGivesTheDefault()
        {
            // Each value covers one case: int, float, numeric string, word, list, a number beyond
            // int range, and a nested object.
            var dic = (Dictionary<string, object>) MiniJSON.jsonDecode(
                "{\"count\": 7, \"ratio\": 0.5, \"text\": \"12\", \"word\": \"many\", \"items\": [1, 2], \"huge\": 10000000000, \"nested\": {\"a\": 1}}");

            Assert.Equal(7, ParseUtils.Parse("count", dic, -1));
            Assert.Equal(0.5f, ParseUtils.Parse("ratio", dic, -1f));
            Assert.Equal(12, ParseUtils.Parse("text", dic, -1));
            Assert.Equal("7", ParseUtils.Parse("count", dic, string.Empty));
            Assert.Equal(new List<int> { 1, 2 }, ParseUtils.ParseList("items", dic, new List<int>()));

            Assert.Equal(-1, ParseUtils.Parse("missing", dic, -1));
            Assert.Equal(-1, ParseUtils.Parse("word", dic, -1));
            // 10000000000 is larger than int.MaxValue, so the int read returns the default -1
            // instead of overflowing.
            Assert.Equal(-1, ParseUtils.Parse("huge", dic, -1));
            Assert.Equal(-1, ParseUtils.Parse("items", dic, -1));
            Assert.Equal("default", ParseUtils.Parse("nested", dic, "default"));
            // Asking for a dictionary from a number gives the supplied null default.
            Assert.Null(ParseUtils.Parse("count", dic, (Dictionary<string, object>) null));
            Assert.Empty(ParseUtils.ParseList("word", dic, new List<int>()));
            // A missing key gives an empty list, not null.
            Assert.Empty(ParseUtils.ParseRepositoriesList<CheckData>("missing", dic));
        }
    }
}
