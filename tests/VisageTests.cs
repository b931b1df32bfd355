/*
 * Checks how the agent turns AIR messages into player operations: a pointing message sets a mark,
 * and each cast message queues one Speak whose text joins its phrases and puts a bookmark for that
 * mark at each gesture. An empty queue yields Null.
 */
using AirPlug;
using VisageOpenAir;
using Xunit;

namespace Tests
{
    public class VisageAgentTests
    {
        [Fact]
        public void PointingThenCastQueuesSpeakWithBookmark()
        {
            VisageAgent agent = new VisageAgent();
            Assert.Equal(PlayerCommand.Null, agent.getNextOperation().command);

            agent.acceptMessage(Wrap.delivery(new Message("Pointing", "WB1", VisageAgent.TRIGGER_POINTING, "left", "English")));
            agent.acceptMessage(Wrap.delivery(new Message("console", "WB1", VisageAgent.TRIGGER_CAST,
                "<cast><phrase>Hello</phrase><gesture/><phrase>there</phrase></cast>", "xml")));

            // Operations come out one per cast, in the order the casts arrived.
            Operation op = agent.getNextOperation();
            Assert.Equal(PlayerCommand.Speak, op.command);
            Assert.Equal("Hello<BOOKMARK MARK='left'/>there", op.text);
            Assert.Equal(PlayerCommand.Null, agent.getNextOperation().command);

            // Nested phrases are flattened into one text, and the mark from the earlier pointing
            // message still applies to later casts.
            agent.acceptMessage(Wrap.delivery(new Message("console", "WB1", VisageAgent.TRIGGER_CAST,
                "<cast><phrase>Outer <phrase>inner</phrase> end</phrase></cast>", "xml")));
            agent.acceptMessage(Wrap.delivery(new Message("console", "WB1", VisageAgent.TRIGGER_CAST,
                "<cast><phrase>Look <gesture/>here</phrase></cast>", "xml")));
            Assert.Equal("Outer inner end", agent.getNextOperation().text);
            Assert.Equal("Look <BOOKMARK MARK='left'/>here", agent.getNextOperation().text);
        }
    }
}
