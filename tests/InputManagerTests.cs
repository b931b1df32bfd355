/*
 * Checks DataAnalyzer, which keeps the latest finger shape and wrist state from the messages added
 * to it and fuses them into one state string.
 */
using AirPlug;
using QuataDorCapture;
using Xunit;

namespace Tests
{
    public class DataAnalyzerTests
    {
        static void add(DataAnalyzer a, string type, string content)
        {
            a.addMessage(new Message("console", "WB1", type, content, "English"));
        }

        [Fact]
        public void GestureAndWristStateCombine()
        {
            DataAnalyzer a = new DataAnalyzer();
            Assert.Equal("UNKNOWN", a.analyzeMessagesState());
            add(a, "input.shape.fingers", "Victory");
            add(a, "input.position.wrist", "HAND_STABLE[1,0]");
            Assert.Equal("ATTENTION", a.analyzeMessagesState());
            // Pointing takes over the wrist's bracketed position, so it gives POINTING[1,0] and
            // then follows the new [0,1].
            add(a, "input.shape.fingers", "Pointing");
            Assert.Equal("POINTING[1,0]", a.analyzeMessagesState());
            add(a, "input.position.wrist", "HAND_STABLE[0,1]");
            Assert.Equal("POINTING[0,1]", a.analyzeMessagesState());
            add(a, "input.shape.fingers", "FiveUps");
            // WAIVING_DETECTED gives WAIVING whatever the shape, and an UNKNOWN wrist brings the
            // fused state back to UNKNOWN.
            add(a, "input.position.wrist", "WAIVING_DETECTED[0,1]");
            Assert.Equal("WAIVING", a.analyzeMessagesState());
            add(a, "input.position.wrist", "UNKNOWN[0,1]");
            Assert.Equal("UNKNOWN", a.analyzeMessagesState());
        }
    }
}
