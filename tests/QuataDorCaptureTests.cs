/*
 * Exercises the capture program's parts against expected numbers: the calibration board's scaling
 * and file round trip, grid quadrant naming, the waving and stillness detectors, the calibration
 * state machine, the joint finder, and the main window end to end over AIR messages. The board and
 * joint finder live in static fields, and the board reads calibrationData.txt from the working
 * directory, so every test that touches them calls Capture009.freshSingletons first. The
 * end-to-end test swaps Console.In for scripted camera frames and runs the window on its own STA
 * thread, restoring both in a finally block.
 */
extern alias capture;
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AirPlug;
using capture::QuataDorCapture;
using capture::QuataDorCapture.calibration;
using capture::QuataDorCapture.camera;
using capture::QuataDorCapture.drawings;
using capture::QuataDorCapture.waving;
using QuataDor;
using Xunit;
using Message = AirPlug.Message;

namespace Tests
{
    /// <summary>
    /// 009 keeps its board and joint finder as process-wide singletons: each test starts them anew.
    /// </summary>
    static class Capture009
    {
        /// <summary>
        /// Must run before a test builds a board or joint finder; deleting the file keeps
        /// getCalibrationBoard from loading another test's corners, which the read-back test shows
        /// it does.
        /// </summary>
        public static void freshSingletons()
        {
            File.Delete("calibrationData.txt");
            // Reflection clears the private static instance so the next getter call constructs a
            // new one; if the field were renamed, GetField would return null and SetValue would
            // throw.
            typeof(CalibrationBoard).GetField("calibrationBoard", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(JointFinder).GetField("jointFinder", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>
        /// Builds an axis-aligned board from two x edges and two y edges, setting all four corner
        /// fields before initializeCalibrationPoints so it works from the complete rectangle.
        /// </summary>
        public static CalibrationBoard board(int left, int top, int right, int bottom)
        {
            CalibrationBoard b = CalibrationBoard.getCalibrationBoard();
            b.upperLeftRec = new Point(left, top);
            b.upperRightRec = new Point(right, top);
            b.downLeftRec = new Point(left, bottom);
            b.downRightRec = new Point(right, bottom);
            b.initializeCalibrationPoints();
            return b;
        }
    }

    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, which these tests need because
    /// they share singletons, the calibration file and Console.In.
    /// </summary>
    [Collection("AIR")]
    public class MainScreenTests
    {
        private readonly AirFixture air;

        public MainScreenTests(AirFixture air)
        {
            this.air = air;
        }

        [Fact]
        public void StillMarkerIsPostedAsHandStableInItsQuadrant()
        {
            Capture009.freshSingletons();
            // The listener takes both message types because the test reads the stable report and
            // the calibration reply from the same listener.
            Listener wrist = new Listener("wrist_listener", "input.position.wrist", "input.position.wrist.calibration.status");
            StringBuilder frames = new StringBuilder();
            // 600 lines of one marker at y 100 whose x cycles through 100, 101 and 102, a hand
            // held still with a pixel or two of jitter.
            for (int i = 0; i < 600; i++)
                frames.Append(100 + i % 3).Append(" 100\n");
            TextReader stdin = Console.In;
            Console.SetIn(new StringReader(frames.ToString()));
            MainScreen form = null;
            // Application.Run blocks its thread until the window closes, so the window gets its
            // own STA thread, and the test drives it from here and waits on Join.
            Thread ui = new Thread(() => { form = new MainScreen(); Application.Run(form); });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            try
            {
                // The first report is UNKNOWN and the next is HAND_STABLE, both naming the same
                // quadrant.
                Assert.Equal("UNKNOWN[0,1]", wrist.next().content);
                Assert.Equal("HAND_STABLE[0,1]", wrist.next().content);
                // Posting calibration start through the AIR server makes the window answer on the
                // calibration status type.
                air.server.post(new Message("console", "WB1", "input.manager.calibration.start", "CALIBRATION[start]", "English"));
                Assert.Equal("CALIBRATION[Calibration started, please wait for instructions]", wrist.next().content);
            }
            finally
            {
                // Invoke runs the click on the UI thread; the third item of the first menu exits,
                // which ends Application.Run and so lets the thread finish.
                form.Invoke((MethodInvoker)delegate
                {
                    ((ToolStripMenuItem)form.MainMenuStrip.Items[0]).DropDownItems[2].PerformClick();
                });
                Assert.True(ui.Join(10000), "Exit did not end the window");
                // Restores the real standard input for later tests.
                Console.SetIn(stdin);
                wrist.plug.destroy();
            }
        }

        /// <summary>
        /// Counts startCalibration calls so the test can check how many messages triggered one.
        /// </summary>
        class Starter : IStartCalibration
        {
            public int started;

            public void startCalibration()
            {
                started++;
            }
        }

        [Fact]
        public void CalibrationStartsOnlyOnCalibrationStart()
        {
            PlugCommunicator plug = new PlugCommunicator();
            Starter starter = new Starter();
            plug.startCalibration = starter;
            // Only the third content pairs the CALIBRATION command with start; stop and other
            // commands must not count.
            foreach (string content in new string[] { "CALIBRATION[stop]", "OTHER[start]", "CALIBRATION[start]" })
                plug.acceptMessage(Wrap.delivery(new Message("console", "WB1", "input.manager.calibration.start", content, "English")));
            // The right content under a different message type must also be ignored, leaving the
            // count at one.
            plug.acceptMessage(Wrap.delivery(new Message("console", "WB1", "other.type", "CALIBRATION[start]", "English")));
            Assert.Equal(1, starter.started);
        }

        [Fact]
        public void BoardScalesClampsAndReadsBackItsFile()
        {
            Capture009.freshSingletons();
            CalibrationBoard b = Capture009.board(50, 40, 250, 240);
            // The board is 200 wide from x 50 and 200 tall from y 40, so 150,140 sits halfway on
            // both axes and maps to 175,145, the middle of 350 by 290.
            Assert.Equal(new Point(175, 145), b.calibratePoints(150, 140));
            // Points left of or above the board clamp to 0,0, and points past its right and bottom
            // edges clamp to 350,290.
            Assert.Equal(new Point(0, 0), b.calibratePoints(49, 39));
            Assert.Equal(new Point(350, 290), b.calibratePoints(251, 241));
            b = Capture009.board(100, 100, 100, 100);
            // A board collapsed to a single point still returns a value, 350,290, for that point.
            Assert.Equal(new Point(350, 290), b.calibratePoints(100, 100));

            b = Capture009.board(10, 20, 300, 280);
            b.downRightRec = new Point(310, 270);
            b.savePointsToDisk();
            Capture009.freshSingletons();
            // The file lists upper left, down left, upper right and down right, one x,y pair per
            // line, and a fresh getCalibrationBoard loads it.
            File.WriteAllText("calibrationData.txt", "10,20\n10,280\n300,20\n310,270\n");
            b = CalibrationBoard.getCalibrationBoard();
            Assert.Equal(new Point(10, 20), b.upperLeftRec);
            Assert.Equal(new Point(10, 280), b.downLeftRec);
            Assert.Equal(new Point(300, 20), b.upperRightRec);
            Assert.Equal(new Point(310, 270), b.downRightRec);
            // The expected upperRight x of 305 lies midway between the right-hand corner x values
            // 300 and 310.
            Assert.Equal(new Point(305, 20), b.upperRight);
            // After an unparseable file, getPointsFromDisk leaves downRightRec at 350,290.
            File.WriteAllText("calibrationData.txt", "bad\n");
            b.getPointsFromDisk();
            Assert.Equal(new Point(350, 290), b.downRightRec);
        }

        [Fact]
        public void QuadrantIsRowAndColumnOrOutside()
        {
            GridBoard grid = GridBoard.getGridBoard(350, 290);
            // On 350 by 290 split 2 by 2, cells are 175 by 145, so 10,10 lies in the first row and
            // column and 200,150 in the second.
            Assert.Equal("0,0", grid.getCurrentQuadrant(new Point(10, 10), 2, 2));
            Assert.Equal("1,1", grid.getCurrentQuadrant(new Point(200, 150), 2, 2));
            // Split 3 by 3, cells are about 117 by 97: y 200 falls in row 2 and x 100 in column 0,
            // and the row comes first in the name.
            Assert.Equal("2,0", grid.getCurrentQuadrant(new Point(100, 200), 3, 3));
            // x 0 and y 290 both count as outside, and so does a zero row or column count.
            Assert.Equal("OUTSIDE", grid.getCurrentQuadrant(new Point(0, 100), 2, 2));
            Assert.Equal("OUTSIDE", grid.getCurrentQuadrant(new Point(100, 290), 2, 2));
            Assert.Equal("OUTSIDE", grid.getCurrentQuadrant(new Point(100, 100), 0, 2));
        }

        /// <summary>
        /// Moves a hand from turn to turn, step pixels a frame; true when any frame saw a wave.
        /// </summary>
        static bool sweep(int step, params int[] turns)
        {
            WavingDetector d = new WavingDetector();
            // The first frame is at the first turn, so the loop for turns[0] takes no steps.
            int x = turns[0];
            bool detected = d.detectWaving(x);
            foreach (int turn in turns)
                while (x != turn)
                {
                    // Each gap between turns must be a whole multiple of step, or x passes the
                    // turn and the while loop never ends.
                    x += turn > x ? step : -step;
                    detected |= d.detectWaving(x);
                }
            return detected;
        }

        /// <summary>
        /// Glides a hand from turn to turn, each stroke over its number of frames; true when any
        /// frame saw a wave.
        /// </summary>
        static bool glide(int[] frames, params int[] turns)
        {
            WavingDetector d = new WavingDetector();
            bool detected = d.detectWaving(turns[0]);
            for (int s = 1; s < turns.Length; s++)
                for (int f = 1; f <= frames[s - 1]; f++)
                    detected |= d.detectWaving(turns[s - 1] + (turns[s] - turns[s - 1]) * f / frames[s - 1]);
            return detected;
        }

        [Fact]
        public void RegularWaveIsDetectedShortOrUnevenIsNot()
        {
            Capture009.freshSingletons();
            // Each detector test rebuilds the board singleton as 0..350 by 0..290 before it
            // creates detectors.
            Capture009.board(0, 0, 350, 290);
            // Two back-and-forth strokes of 100 pixels at 20 a frame count as a wave; 10-pixel
            // strokes at 2 a frame do not, and neither do strokes of uneven lengths 200, 40 and
            // 40.
            Assert.True(sweep(20, 100, 200, 100, 200, 100));
            Assert.False(sweep(2, 100, 110, 100, 110, 100, 110, 100, 110));
            Assert.False(sweep(20, 100, 300, 260, 300, 100, 140, 100, 300));
            // A hand moving one way with a pause every third frame does not wave.
            Assert.False(glide(new int[] { 2, 1, 2, 1, 2, 1, 2 }, 100, 140, 140, 180, 180, 220, 220, 260));
            // Speeds of 1.9 and 2.5 pixels a frame are alike, though not once cut to whole pixels.
            Assert.True(glide(new int[] { 50, 40, 40, 40 }, 100, 195, 95, 195, 95));
        }

        [Fact]
        public void StillHandHoldsOnceBufferIsFullAndAMoveBreaksIt()
        {
            Capture009.freshSingletons();
            Capture009.board(0, 0, 350, 290);
            // The first 49 jittery frames report no hold, the 50th reports one, and a 40-pixel
            // jump on the next frame ends it.
            HandStabilityDetector d = new HandStabilityDetector(120);
            for (int i = 0; i < 49; i++)
                Assert.False(d.detectHolding(100 + i % 3, 100));
            Assert.True(d.detectHolding(100, 100));
            Assert.False(d.detectHolding(140, 100));
        }

        [Fact]
        public void CalibrationStepsThroughTheCornersAndStopsOnAWrongCount()
        {
            Capture009.freshSingletons();
            CalibrationState state = new CalibrationState();
            // The first changeState starts calibration, and the second asks for the upper left
            // corner.
            state.changeState();
            Assert.Equal(CalibrationStateStates.CalibrationStarted, state.currentState);
            state.changeState();
            Assert.Equal("Point to the upper left corner of the screen", state.currentStateMessage);
            // Corners are given in the order upper left, upper right, down right, down left; each
            // stored corner has x replaced by 350 minus x, so 300 becomes 50, while y is kept.
            int[][] corners = { new int[] { 300, 20 }, new int[] { 40, 25 }, new int[] { 45, 270 }, new int[] { 310, 260 } };
            foreach (int[] c in corners)
            {
                state.setCurrentPoint(new PointF[] { new PointF(c[0], c[1]) });
                state.changeState();
            }
            // After the fourth corner the state ends and the board is saved, with upper left on
            // the file's first line.
            Assert.Equal(CalibrationStateStates.EndState, state.currentState);
            Assert.Equal("System calibrated, thank you.", state.currentStateMessage);
            CalibrationBoard b = CalibrationBoard.getCalibrationBoard();
            Assert.Equal(new Point(50, 20), b.upperLeftRec);
            Assert.Equal(new Point(310, 25), b.upperRightRec);
            Assert.Equal(new Point(305, 270), b.downRightRec);
            Assert.Equal(new Point(40, 260), b.downLeftRec);
            Assert.Equal("50,20", File.ReadAllLines("calibrationData.txt")[0]);

            // Supplying two points where one is expected drops the state to Unknown, and a further
            // changeState leaves it there.
            CalibrationState wrong = new CalibrationState();
            wrong.changeState();
            wrong.setCurrentPoint(new PointF[] { new PointF(1, 1), new PointF(2, 2) });
            Assert.Equal(CalibrationStateStates.Unknown, wrong.currentState);
            wrong.changeState();
            Assert.Equal(CalibrationStateStates.Unknown, wrong.currentState);
        }

        [Fact]
        public void JointFinderLearnsTheStillMarkerAndReturnsTheMovingOne()
        {
            Capture009.freshSingletons();
            // With one expected joint, the finder gets 45 frames of a fixed marker at 10,10 and a
            // second marker whose x cycles 100..104; it returns the second one, 104,50 from the
            // last frame, since 44 mod 5 is 4.
            JointFinder finder = JointFinder.getJointFinder(1);
            PointF[] joints = null;
            for (int i = 0; i < 45; i++)
                joints = finder.getJoints(NPCameraFrame.parse("10 10 " + (100 + i % 5) + " 50"));
            Assert.Equal(new PointF[] { new PointF(104, 50) }, joints);
            // After that, a frame with the moved marker returns it, and an empty frame or one with
            // only the fixed marker repeats the last joint.
            Assert.Equal(new PointF[] { new PointF(200, 60) }, finder.getJoints(NPCameraFrame.parse("10 10 200 60")));
            Assert.Equal(new PointF[] { new PointF(200, 60) }, finder.getJoints(NPCameraFrame.parse("")));
            Assert.Equal(new PointF[] { new PointF(200, 60) }, finder.getJoints(NPCameraFrame.parse("10 10")));
        }
    }
}
