/*
 * Starts one AIR server for the tests on the configured CNS_PORT and WHITE_BOARD, and stops it
 * when the fixture is disposed. Listener joins it as the programs do: it opens a two-way
 * connection to the whiteboard and adds one trigger for each type given. Each delivery lands in a
 * blocking queue that next drains.
 */
using System;
using System.Collections.Concurrent;
using AirPlug;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the AIR stand-in inside the test process on the port that config.xml names.
    /// </summary>
    public class AirFixture : IDisposable
    {
        public readonly AirServer.AirServer server;
        public readonly Config config = new Config();

        public AirFixture()
        {
            server = new AirServer.AirServer(config.CNS_PORT, config.WHITE_BOARD);
            server.start();
        }

        public void Dispose()
        {
            server.stop();
        }
    }

    /// <summary>
    /// Test classes marked with the collection "AIR" share one AirFixture, so the server starts
    /// once for all of them.
    /// </summary>
    [CollectionDefinition("AIR")]
    public class AirCollection : ICollectionFixture<AirFixture>
    {
    }

    /// <summary>
    /// A component that joins as the programs do and keeps what is delivered to it.
    /// </summary>
    public class Listener : MessageAcceptor
    {
        public readonly BlockingCollection<Message> received = new BlockingCollection<Message>();
        public readonly AirPlug.AirPlug plug;

        public Listener(string name, params string[] types)
        {
            Config config = new Config();
            plug = new AirPlug.AirPlug(name, config.CNS_ADDRESS, config.CNS_PORT, this);
            // Each setup step is asserted, so a Listener that cannot join fails the test in its
            // constructor.
            Assert.True(plug.init());
            Assert.True(plug.openTwoWayConnectionTo(config.WHITE_BOARD));
            foreach (string type in types)
                Assert.NotEqual("", plug.addTrigger(config.WHITE_BOARD, type, false));
        }

        public Message acceptMessage(Message message)
        {
            // Queues getTriggerMessage's result for each delivery in arrival order, for next to
            // take.
            received.Add(MessageProcessor.getTriggerMessage(message));
            return null;
        }

        public Message next()
        {
            Message m;
            // Waits up to 10000 ms for a delivery, then fails the test with this text.
            Assert.True(received.TryTake(out m, 10000), "nothing was delivered");
            return m;
        }
    }
}
