using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;
using Parser;
using Xunit;

namespace DocDrive.Tests.Parser
{
    public class Shelf
    {
        public int id { get; set; }
        public string name { get; set; }
        public List<string> docs { get; set; }
    }

    public class JParserTests
    {
        [Fact]
        public void JsonTextBecomesObjectsAndLists()
        {
            bool ok = false;
            Shelf shelf = JParser.toObject<Shelf>("{\"id\":\"7\",\"name\":\"Main\",\"docs\":[\"a\",\"b\"]}", ref ok, false);
            Assert.True(ok);
            Assert.Equal(7, shelf.id);
            Assert.Equal(new[] { "a", "b" }, shelf.docs);

            List<Shelf> list = JParser.ConvertJObjectToObject<Shelf>(new List<object> { JObject.Parse("{\"id\":1}"), JObject.Parse("{\"id\":2}") });
            Assert.Equal(new[] { 1, 2 }, list.ConvertAll(s => s.id));
            Assert.Null(JParser.ConvertJObjectToObject<Shelf>(new List<object> { "not a JObject" }));
            Assert.Equal(3, "{\"id\":3}".toObject<Shelf>(false).id);
        }

        [Fact]
        public void MalformedJsonGivesDefaultAndFalse()
        {
            bool ok = true;
            Assert.Null(JParser.toObject<Shelf>("{\"id\": [", ref ok, false));
            Assert.False(ok);
            Assert.Null(JParser.toObject<Shelf>("not json", false));
        }

        [Fact]
        public void ObjectsBecomeJsonText()
        {
            string json = new Shelf { id = 5, name = "x", docs = new List<string> { "d" } }.SerializeObject();
            Assert.Equal("{\"id\":5,\"name\":\"x\",\"docs\":[\"d\"]}", json);

            var writer = new JWriter(new StringBuilder());
            writer.WriteStartObject();
            writer.WritePropertyName("page");
            writer.WriteValue(3);
            writer.WritePropertyName("text");
            writer.WriteValue("abc");
            writer.WriteEndObject();
            Assert.Equal(JObject.Parse("{\"page\":3,\"text\":\"abc\"}").ToString(), writer.getResult());
        }
    }
}
