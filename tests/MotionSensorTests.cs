/*
 * Tests MotionSensor's sliding window of doubles and, end to end, the MotionSensor program started
 * under mono, which reads two numbers per line from standard input and posts head actions to WB1
 * as input.action.head.
 */
using System.Diagnostics;
using MotionSensor;
using Xunit;

namespace Tests
{
    public class DoubleQueueTests
    {
        [Fact]
        public void WindowSlidesAndGivesPopulationDeviation()
        {
            // Capacity 3: after 1 and 3 the mean is 2 and the population deviation sqrt((1 + 1) /
            // 2) = 1; three 5s push both out; adding 8 leaves 5, 5, 8, mean 6, deviation sqrt((1 +
            // 1 + 4) / 3) = sqrt(2).
            DoubleQueue q = new DoubleQueue(3);
            q.enqueue(1);
            q.enqueue(3);
            Assert.Equal(2.0, q.getAvg());
            Assert.Equal(1.0, q.getDeviation());
            q.enqueue(5);
            q.enqueue(5);
            q.enqueue(5);
            Assert.Equal(5.0, q.getAvg());
            Assert.Equal(0.0, q.getDeviation());
            q.enqueue(8);
            Assert.Equal(6.0, q.getAvg());
            Assert.Equal(System.Math.Sqrt(2.0), q.getDeviation(), 10);
        }
    }

    [Collection("AIR")]
    public class MotionSensorTests
    {
        [Fact]
        public void SwingingAlphaPostsShakeThenStillnessPostsNone()
        {
            Listener head = new Listener("head_listener", "input.action.head");
            Process sensor = Process.Start(new ProcessStartInfo("mono", "MotionSensor.exe") { UseShellExecute = false, RedirectStandardInput = true });
            try
            {
                // Sixty lines alternate the first value between 0 and 10; closing standard input
                // ends the readings, after which none must follow shake.
                for (int i = 0; i < 60; i++)
                    sensor.StandardInput.WriteLine((i % 2) * 10 + " 0");
                sensor.StandardInput.Close();
                Assert.Equal("shake", head.next().content);
                Assert.Equal("none", head.next().content);
            }
            finally
            {
                sensor.Kill();
                head.plug.destroy();
            }
        }
    }
}
