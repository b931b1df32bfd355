/*
 * Tests the MotionStar client against a MotionStarServer fed pose lines of three positions and
 * three angles: single shots over TCP and UDP must give back the fed poses within one step of
 * their scaled encoding, a client requiring no sensors must still finish a shot, and initialize
 * must fail with no tracker. The Pointing program, started under mono, must turn a fed movement
 * into right and then left on input.action.pointing.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using MotionCapture;
using Xunit;

namespace Tests
{
    [Collection("AIR")]
    public class MotionStarTests
    {
        [Fact]
        public void SingleShotsGiveTheFedPoses()
        {
            MotionStarServer.MotionStarServer tracker = new MotionStarServer.MotionStarServer(
                new StringReader("10 -20 30.5 45 -30 90\n1 2 3 -179 0 12.5\n"));
            tracker.start();
            try
            {
                MotionStar mc = new MotionStar("127.0.0.1");
                mc.initialize();
                // The tolerance is one step of a value scaled to 32767 over SCALING for positions
                // and over 180 degrees for angles.
                float step = MotionStarServer.MotionStarServer.SCALING / 32767f;
                float angleStep = 180f / 32767f;
                float[][] fed = { new float[] { 10, -20, 30.5f, 45, -30, 90 }, new float[] { 1, 2, 3, -179, 0, 12.5f } };
                for (int shot = 0; shot < 3; shot++)
                {
                    MC_Data data = mc.single_shot();
                    Assert.Equal(McDataFormat.POSITION_ANGLE, data.format);
                    Assert.Single(data.data);
                    // Two poses are fed for three shots; Min(shot, 1) makes the third shot expect
                    // the last pose again.
                    float[] expected = fed[System.Math.Min(shot, 1)];
                    for (int i = 0; i < 6; i++)
                        Assert.InRange(data.data[0][i], expected[i] - (i < 3 ? step : angleStep), expected[i] + (i < 3 ? step : angleStep));
                }
                mc.finalize();

                // A sensor set to no data answers with a record of no data, which ends the parse.
                mc = new MotionStar("127.0.0.1");
                // Reflection sets the private birdsRequired to 0 before initialize; the task with
                // its 5000 ms wait stops a parse that never ends from hanging the test.
                typeof(MotionStar).GetField("birdsRequired", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(mc, 0);
                mc.initialize();
                Task<MC_Data> empty = Task.Run(() => mc.single_shot());
                Assert.True(empty.Wait(5000), "the no-data record was parsed forever");
                Assert.Empty(empty.Result.data);
                mc.finalize();

                // The default constructor with an address and Mode.UDP passed to initialize must
                // also give one sensor's record.
                mc = new MotionStar();
                mc.initialize("127.0.0.1", Mode.UDP);
                Assert.Single(mc.single_shot().data);
                mc.finalize();
            }
            finally
            {
                tracker.stop();
            }
        }

        [Fact]
        public void InitializeWithoutTrackerFails()
        {
            // No tracker runs in this test, so nothing answers on the loopback.
            MotionCaptureException e = Assert.Throws<MotionCaptureException>(() => new MotionStar("127.0.0.1").initialize());
            Assert.Equal(ErrorID.INITIALIZE, e.Error);
        }
    }

    [Collection("AIR")]
    public class PointingTests
    {
        [Fact]
        public void PointingProcessPostsRightThenLeft()
        {
            Listener listener = new Listener("pointing_listener", "input.action.pointing");
            MotionStarServer.MotionStarServer tracker = new MotionStarServer.MotionStarServer(
                new StringReader("60 5 0 0 0 0\n60 5 0 0 0 0\n52 5 0 0 0 0\n40 5 0 0 0 0\n"));
            tracker.start();
            Process pointing = Process.Start(new ProcessStartInfo("mono", "Pointing.exe 127.0.0.1") { UseShellExecute = false });
            try
            {
                Assert.Equal("right", listener.next().content);
                Assert.Equal("left", listener.next().content);
            }
            finally
            {
                pointing.Kill();
                tracker.stop();
                listener.plug.destroy();
            }
        }
    }
}
