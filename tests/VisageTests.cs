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

            Operation op = agent.getNextOperation();
            Assert.Equal(PlayerCommand.Speak, op.command);
            Assert.Equal("Hello<BOOKMARK MARK='left'/>there", op.text);
            Assert.Equal(PlayerCommand.Null, agent.getNextOperation().command);
        }
    }
}
