/*
 * Tests the glove program: the analyser that turns one "S1:" line of five finger readings into a
 * Hand, the gesture classifier, the threshold file calibrationDataGlove.txt, and the whole window,
 * which reads glove lines from standard input and posts each gesture to WB1 as
 * input.shape.fingers. A reading at or below a finger's low threshold is open, one above its high
 * threshold is closed, and one in between is unknown. The window test and the threshold test both
 * overwrite the threshold file in the working directory.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using FistStateDetector;
using FistStateDetector.definitions;
using FistStateDetector.parts;
using Xunit;

namespace Tests
{
    [Collection("AIR")]
    public class FistStateDetectorTests
    {
        /// <summary>
        /// For example reply(50, 40, 70, 80, 90) gives "S1: 050 | 040 | 070 | 080 | 090  ".
        /// </summary>
        static string reply(int f1, int f2, int f3, int f4, int f5)
        {
            return string.Format("S1: {0:000} | {1:000} | {2:000} | {3:000} | {4:000}  ", f1, f2, f3, f4, f5);
        }

        [Fact]
        public void GloveReadingsArePostedAsGesturesAndThresholdsEditedAndSaved()
        {
            // One "low,high" line per finger in order; only the second finger gets 50,100, the
            // others 100,100.
            File.WriteAllText("calibrationDataGlove.txt", "100,100\n50,100\n100,100\n100,100\n100,100");
            Listener fingers = new Listener("fingers_listener", "input.shape.fingers");
            TextReader stdin = Console.In;
            // Three glove lines wait on standard input before the window starts, each expected to
            // be read and posted in turn.
            Console.SetIn(new StringReader(reply(50, 40, 70, 80, 90) + "\n" + reply(200, 40, 70, 200, 200) + "\n"
                + reply(200, 60, 200, 200, 200) + "\n"));
            Form form = null;
            // Windows Forms needs an STA thread running a message loop, so the form lives on its
            // own thread and the test reaches it only through Invoke.
            Thread ui = new Thread(() => { form = new FistStateDetector.FistStateDetector(); Application.Run(form); });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            try
            {
                // Every reading of the first line is at or below its low threshold, so all fingers
                // are open: FiveUps. The second line closes fingers one, four and five (200 over
                // 100) and leaves two and three open: Victory.
                Assert.Equal("FiveUps", fingers.next().content);
                Assert.Equal("Victory", fingers.next().content);
                // 60 lies between the second finger's loaded thresholds, 50 and 100.
                Assert.Equal("Unknown", fingers.next().content);
                form.Invoke((MethodInvoker)delegate
                {
                    Assert.Equal("Unknown", form.Controls["display"].Text);
                    Assert.True(form.Controls["LU2"].Visible);
                    Assert.False(form.Controls["LU3"].Visible);
                    // The saved file must change only the second finger's high value, from 100 to
                    // 55.
                    form.Controls["U2"].Text = "55";
                    ((Button)form.Controls["button1"]).PerformClick();
                });
                Assert.Equal("100,100\n50,55\n100,100\n100,100\n100,100", File.ReadAllText("calibrationDataGlove.txt"));
            }
            finally
            {
                // Closing through Invoke must end Application.Run so the UI thread can be joined;
                // standard input is put back whether or not the asserts passed.
                form.Invoke((MethodInvoker)form.Close);
                Assert.True(ui.Join(10000), "closing did not end the window");
                Console.SetIn(stdin);
                fingers.plug.destroy();
            }
        }

        /// <summary>
        /// Only the second finger gets thresholds, 100 and 150; the other fingers keep
        /// HandDefinition's defaults, under which 5 reads open and 6 closed.
        /// </summary>
        static Hand hand(params int[] values)
        {
            HandDefinition definition = new HandDefinition();
            definition.addFinger(FingerType.Second, new FingerDefinition(100, 150));
            return new GloveDataAnalyser(definition).currentHandPosture(reply(values[0], values[1], values[2], values[3], values[4]));
        }

        [Fact]
        public void ReadingIsOpenBetweenOrClosedAgainstItsThresholds()
        {
            // 100 equals the low threshold and is Open, 125 lies between and is Unknown, 151 is
            // over the high one and is Closed.
            Assert.Equal(FingerState.Open, hand(5, 100, 5, 5, 5).getFinger(FingerType.Second).fingerState);
            Assert.Equal(FingerState.Unknown, hand(5, 125, 5, 5, 5).getFinger(FingerType.Second).fingerState);
            Assert.Equal(FingerState.Closed, hand(5, 151, 5, 5, 5).getFinger(FingerType.Second).fingerState);
            Hand h = hand(6, 100, 5, 5, 5);
            Assert.Equal(FingerState.Closed, h.getFinger(FingerType.First).fingerState);
            // stateOnGlove keeps the raw reading, not the derived state.
            Assert.Equal(6, h.getFinger(FingerType.First).stateOnGlove);
            // An empty line gives no Hand.
            Assert.Null(new GloveDataAnalyser(new HandDefinition()).currentHandPosture(""));
        }

        [Fact]
        public void HandsAreFiveUpsVictoryPointingOrUnknown()
        {
            HandGesturesHolder holder = new HandGesturesHolder();
            // All open is FiveUps; only fingers two and three open is Victory; finger two open
            // with three to five closed is Pointing whether finger one is open or not; an Unknown
            // finger, all fingers closed or a null hand give Unknown.
            Assert.Equal(HandGestureType.FiveUps, holder.getHandGestureType(hand(1, 1, 1, 1, 1)));
            Assert.Equal(HandGestureType.Victory, holder.getHandGestureType(hand(9, 1, 1, 9, 9)));
            Assert.Equal(HandGestureType.Pointing, holder.getHandGestureType(hand(9, 1, 9, 9, 9)));
            Assert.Equal(HandGestureType.Pointing, holder.getHandGestureType(hand(1, 1, 9, 9, 9)));
            Assert.Equal(HandGestureType.Unknown, holder.getHandGestureType(hand(1, 125, 1, 1, 1)));
            Assert.Equal(HandGestureType.Unknown, holder.getHandGestureType(hand(9, 200, 9, 9, 9)));
            Assert.Equal(HandGestureType.Unknown, holder.getHandGestureType(null));
        }

        [Fact]
        public void ThresholdsAreSavedReadBackAndFallBackToFive()
        {
            DataReader reader = new DataReader();
            HandDefinition saved = new HandDefinition();
            saved.addFinger(FingerType.First, new FingerDefinition(10, 20));
            saved.addFinger(FingerType.Fifth, new FingerDefinition(70, 80));
            reader.savePointsToDisk(saved);
            // Unset fingers are written as 5,5, one line per finger in order.
            Assert.Equal("10,20\n5,5\n5,5\n5,5\n70,80", reader.getPointsFromDisk().ToString());

            File.WriteAllText("calibrationDataGlove.txt", "10,20\n30;40\n50,60\n");
            // Only the first line is kept: after the malformed 30;40 line even the well-formed
            // 50,60 reads as 5,5.
            Assert.Equal("10,20\n5,5\n5,5\n5,5\n5,5", reader.getPointsFromDisk().ToString());
            reader.savePointsToDisk(saved);
            Assert.Equal("10,20\n5,5\n5,5\n5,5\n70,80", File.ReadAllText("calibrationDataGlove.txt"));
            File.Delete("calibrationDataGlove.txt");
            // With no file every finger falls back to 5,5.
            Assert.Equal("5,5\n5,5\n5,5\n5,5\n5,5", reader.getPointsFromDisk().ToString());
        }
    }
}
