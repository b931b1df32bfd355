/*
 * Unit tests for AirPlug with no network: Message XML round trips for plain and xml content,
 * MessageProcessor picking the trigger message out of a delivery's object dictionary, and the
 * Utils helpers for XML escaping and ids.
 */
using System.Text.RegularExpressions;
using AirPlug;
using Xunit;

namespace Tests
{
    public class MessageTests
    {
        [Fact]
        public void TextMessageRoundTrips()
        {
            // The content holds <, & and quotes, so the round trip checks they are escaped by
            // toXML and restored on parsing; the id must survive too.
            Message m = new Message("Tester", "WB1", "Visage.Action", "WAVE <now> & \"then\"", "English");
            Message back = new Message(m.toXML());
            Assert.Equal("Tester", back.from);
            Assert.Equal("WB1", back.to);
            Assert.Equal("Visage.Action", back.type);
            Assert.Equal(m.id, back.id);
            Assert.Equal("English", back.language);
            Assert.Equal("WAVE <now> & \"then\"", back.content);
            Assert.Null(back.obj);
        }

        [Fact]
        public void XmlMessageRoundTripsAsRawXml()
        {
            Message m = new Message("a", "WB1", "output.speech.text.absmarked", "<cast><phrase>Hi</phrase></cast>", "xml");
            Message back = new Message(m.toXML());
            Assert.Equal("xml", back.language);
            RawXML raw = Assert.IsType<RawXML>(back.obj);
            Assert.Equal("cast", raw.xml.Name);
            Assert.Equal("<cast><phrase>Hi</phrase></cast>", raw.toXML());
            // Serializing the parsed message again must still yield a cast element, so RawXML
            // writes itself back as markup.
            Assert.Equal("cast", ((RawXML)new Message(back.toXML()).obj).xml.Name);

            // Content marked xml that is not markup gives no obj, and its text comes back with
            // surrounding whitespace at most, hence Trim.
            back = new Message(new Message("a", "WB1", "t", "plain words", "xml").toXML());
            Assert.Null(back.obj);
            Assert.Equal("plain words", back.content.Trim());
        }
    }

    public class MessageProcessorTests
    {
        [Fact]
        public void ThreeEntriesGiveTheTriggerMessage()
        {
            Message posted = new Message("console", "WB1", "input.shape.fingers", "FiveUps", "English");
            Message trigger = MessageProcessor.getTriggerMessage(Wrap.delivery(posted));
            Assert.Equal("input.shape.fingers", trigger.type);
            Assert.Equal("FiveUps", trigger.content);
        }

        [Fact]
        public void OtherCountOrNoTriggerMessageGivesNull()
        {
            // Null is expected for a dictionary of two entries, for three entries with none named
            // TriggerMessage, and for content that is no object dictionary at all.
            string two = "<objectdictionary><object name=\"TriggerMessage\">"
                + new Message("a", "b", "t").toXML() + "</object><object name=\"Trigger\"><trigger from=\"WB1\" type=\"t\" /></object></objectdictionary>";
            Assert.Null(MessageProcessor.getTriggerMessage(new Message(new Message("a", "b", "x", two, "xml").toXML())));

            string noTrigger = "<objectdictionary><object name=\"A\"><a x=\"1\"/></object><object name=\"B\"><b/></object><object name=\"C\"><c/></object></objectdictionary>";
            Assert.Null(MessageProcessor.getTriggerMessage(new Message(new Message("a", "b", "x", noTrigger, "xml").toXML())));
            Assert.Null(MessageProcessor.getTriggerMessage(new Message(new Message("a", "b", "x", "<cast/>", "xml").toXML())));
        }
    }

    public class UtilsTests
    {
        [Fact]
        public void XmlStringEncodeEscapesMarkupAndNonAscii()
        {
            // Besides the five markup characters, the tab and the non-ASCII character come out as
            // hexadecimal character references.
            Assert.Equal("&lt;a&gt; &amp; &quot;b&quot; &apos;c&apos;&#x9;&#x65e5;", Utils.xmlStringEncode("<a> & \"b\" 'c'\t\u65e5"));
        }

        [Fact]
        public void GenerateIdIsAVersion4UuidWithOptionalTitle()
        {
            // Lower-case hex only, with version digit 4 and a variant digit of 8, 9, a or b.
            Regex uuid = new Regex("^[0-9a-f]{8}-[0-9a-f]{4}-4[0-9a-f]{3}-[89ab][0-9a-f]{3}-[0-9a-f]{12}$");
            Assert.Matches(uuid, Utils.generateID());
            string titled = Utils.generateID("trigger");
            // A title is joined with a colon; the 8 characters of "trigger:" are cut off before
            // matching the rest.
            Assert.StartsWith("trigger:", titled);
            Assert.Matches(uuid, titled.Substring(8));
            Assert.NotEqual(Utils.generateID(), Utils.generateID());
        }
    }
}
