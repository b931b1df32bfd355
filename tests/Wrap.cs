using AirPlug;

namespace Tests
{
    /// <summary>
    /// Builds a delivery as the whiteboard sends it: the posted message wrapped in an
    /// objectdictionary with its Trigger and Whiteboard, then read back as the client reads it.
    /// </summary>
    static class Wrap
    {
        public static Message delivery(Message posted)
        {
            string dict = "<objectdictionary>\n"
                + "<object name=\"TriggerMessage\">\n" + posted.toXML() + "</object>\n"
                + "<object name=\"Trigger\">\n" + new Trigger("WB1", posted.type).toXML() + "</object>\n"
                + "<object name=\"Whiteboard\">\n<tcplocation address=\"127.0.0.1\" port=\"1\" name=\"WB1\" /></object>\n"
                + "</objectdictionary>";
            return new Message(new Message("WB1", "test", "trigger", dict, "xml").toXML());
        }
    }
}
