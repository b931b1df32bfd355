/*
 * Runs components against a live AIR network on the loopback: Listener clients post to and
 * subscribe on whiteboard WB1, and the tests check delivery by exact type, binding and ping, a
 * quiet end to a receiving connection, and two real components (the input manager's fusion and
 * VisageAgent) reacting to posts. The AIR collection keeps these classes from running in parallel
 * with the other network tests, since they share the fixture's server and fixed component names
 * such as WB1.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Threading;
using AirPlug;
using QuataDorCapture;
using VisageOpenAir;
using Xunit;

namespace Tests
{
    [Collection("AIR")]
    public class AirNetworkTests
    {
        private readonly AirFixture air;

        public AirNetworkTests(AirFixture air)
        {
            this.air = air;
        }

        [Fact]
        public void SubscriberReceivesAnotherClientsPost()
        {
            // Only the listener names a trigger type, test.type; the poster only sends, so its
            // other.type post must never reach the listener.
            Listener listener = new Listener("listener_a", "test.type");
            Listener poster = new Listener("poster_a");
            Assert.True(poster.plug.postMessage("WB1", new Message("poster_a", "WB1", "test.type", "hello", "English"), ""));
            Assert.True(poster.plug.postMessage("WB1", new Message("poster_a", "WB1", "other.type", "ignored", "English"), ""));
            Message m = listener.next();
            Assert.Equal("test.type", m.type);
            Assert.Equal("hello", m.content);
            // The delivery keeps the original sender in from, not the whiteboard that passed it
            // on.
            Assert.Equal("poster_a", m.from);
            // An xml post with non-ASCII text must come back as RawXML with the same inner text,
            // so the text encoding on both ends of the connection has to agree.
            Assert.True(poster.plug.postMessage("WB1", new Message("poster_a", "WB1", "test.type", "<cast>Grüße 日本</cast>", "xml"), ""));
            Assert.Equal("Grüße 日本", ((RawXML)listener.next().obj).xml.InnerText);
            // The pause gives a wrongly routed other.type post time to arrive; received must still
            // be empty afterwards.
            Thread.Sleep(300);
            Assert.Empty(listener.received);
            listener.plug.destroy();
            poster.plug.destroy();
        }

        [Fact]
        public void JoinedClientAnswersPingOnItsBoundPort()
        {
            Listener target = new Listener("ping_target");
            Listener asker = new Listener("ping_asker");
            // resolve gives the port ping_target bound when it joined; a direct connection there
            // must answer a ping with PING_SUCCESS within 5000 ms.
            TCPLocation where = asker.plug.resolve("ping_target");
            NetworkConnection c = new NetworkConnection(where.addr, where.port, new NetMessageProtocol());
            Message reply = c.sendReceiveMessage(new Message("ping_asker", "ping_target", "ping"), 5000);
            Assert.Equal("PING_SUCCESS", reply.type);
            c.destroy();
            target.plug.destroy();
            asker.plug.destroy();
        }

        [Fact]
        public void DestroyEndsTheReceivingConnectionQuietly()
        {
            Listener listener = new Listener("destroyed_listener");
            // Reflection reaches Communicator's private receiveConnections table, keyed by
            // whiteboard name, to get the connection that receives from WB1.
            Hashtable receive = (Hashtable)typeof(Communicator).GetField("receiveConnections", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(listener.plug);
            MethodInfo run = typeof(NetworkConnection).GetMethod("run", BindingFlags.NonPublic | BindingFlags.Instance);
            // A second reader runs the connection's loop as its own thread does, so that the way
            // it ends can be seen here (the test host swallows exceptions on other threads).
            Exception thrown = null;
            Thread reader = new Thread(() =>
            {
                try { run.Invoke(receive["WB1"], null); }
                catch (TargetInvocationException e) { thrown = e.InnerException; }
            });
            reader.Start();
            // The pause lets the second reader block in its read before destroy closes the
            // connection under it.
            Thread.Sleep(300);
            listener.plug.destroy();
            // The reader must return within 5000 ms, and any exception from run, unwrapped from
            // TargetInvocationException above, fails the test.
            Assert.True(reader.Join(5000));
            Assert.Null(thrown);
        }

        [Fact]
        public void InputManagerFusesFingerAndWrist()
        {
            Listener fusion = new Listener("fusion_listener", "input.manager.fusion");
            // The fusing component is set up by hand under the name input.manager and subscribes
            // to the two input types it combines.
            PlugCommunicator plug = new PlugCommunicator("input.manager", "input_manager");
            Assert.True(plug.Init());
            Assert.True(plug.openTwoWayConnectionTo("WB1"));
            plug.addTrigger("WB1", "input.shape.fingers", false);
            plug.addTrigger("WB1", "input.position.wrist", false);

            // A finger shape with no wrist state yet fuses to UNKNOWN; adding a stable wrist at
            // [1,0] after FiveUps gives ATTENTION.
            air.server.post(new Message("console", "WB1", "input.shape.fingers", "FiveUps", "English"));
            Assert.Equal("UNKNOWN", fusion.next().content);
            air.server.post(new Message("console", "WB1", "input.position.wrist", "HAND_STABLE[1,0]", "English"));
            Assert.Equal("ATTENTION", fusion.next().content);
            // Victory with a stable wrist also fuses to ATTENTION (see DataAnalyzerTests), and no
            // delivery may come between the one before and POINTING[1,0].
            air.server.post(new Message("console", "WB1", "input.shape.fingers", "Victory", "English"));
            air.server.post(new Message("console", "WB1", "input.shape.fingers", "Pointing", "English"));
            Assert.Equal("POINTING[1,0]", fusion.next().content);
            // Once its triggers are removed the component hears neither post, so nothing fused may
            // reach the listener within 500 ms.
            plug.removeAllTriggers();
            air.server.post(new Message("console", "WB1", "input.shape.fingers", "FiveUps", "English"));
            air.server.post(new Message("console", "WB1", "input.position.wrist", "UNKNOWN[1,0]", "English"));
            Message none;
            Assert.False(fusion.received.TryTake(out none, 500), "a removed trigger still delivered");
            plug.Close();
            fusion.plug.destroy();
        }

        [Fact]
        public void VisageAgentQueuesSpeakFromDeliveries()
        {
            VisageAgent agent = new VisageAgent();
            agent.start();
            // The pointing post comes first, so the cast's gesture element turns into a bookmark
            // named right between the two phrases.
            air.server.post(new Message("console", "WB1", VisageAgent.TRIGGER_POINTING, "right", "English"));
            air.server.post(new Message("console", "WB1", VisageAgent.TRIGGER_CAST,
                "<cast><phrase>Hello</phrase><gesture/><phrase>there</phrase></cast>", "xml"));
            // Deliveries are handled on other threads, so the queue is polled up to 100 times, 100
            // ms apart, while it still gives PlayerCommand.Null.
            Operation op = agent.getNextOperation();
            for (int i = 0; i < 100 && op.command == PlayerCommand.Null; i++)
            {
                Thread.Sleep(100);
                op = agent.getNextOperation();
            }
            Assert.Equal(PlayerCommand.Speak, op.command);
            Assert.Equal("Hello<BOOKMARK MARK='right'/>there", op.text);
            agent.stop();
        }
    }
}
