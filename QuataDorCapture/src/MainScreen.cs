/*
 * Shows frames from the first camera, turns the marker points found in them into quadrant and
 * gesture messages, and runs a timed calibration sequence. Every fourth frame from the camera
 * event goes to frameArrived listeners, is drawn into CapturedImage and is searched for joints.
 * The joints go out through jointsCalculated, whose listeners are displayTwoAndThreeRender, an
 * open calibration screen and the current CalibrationState. displayTwoAndThreeRender mirrors each
 * point, maps it through the calibration board onto the grid set in OptionsScreen, and sends the
 * first point's state to the communicator only when it changes. Calibration starts from the button
 * or through startCalibration, and a three-second timer then steps it to EndState.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuataDor;
using System.Collections.Generic;
using QuataDorCapture.drawings;
using QuataDorCapture.camera;
using QuataDorCapture.waving;
using QuataDorCapture;
using QuataDorCapture.calibration;

namespace QuataDorCapture
{
    /// <summary>
    /// This class is the main project's class
    /// </summary>
    public partial class MainScreen : System.Windows.Forms.Form, IStartCalibration
    {
        private System.Windows.Forms.Panel ResultCameraOne;
        internal System.Windows.Forms.Panel CapturedImage;
        private Label label2;
        internal System.Windows.Forms.Panel displayCalibrated;
        private Label label3;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem calibrationToolStripMenuItem;
        private ToolStripMenuItem optionsToolStripMenuItem;
        /// <summary>
        /// Quadrant name from the latest grid lookup, put inside every outgoing state message.
        /// </summary>
        private String lastQuadrant;
        private Label label1;
        /// <summary>
        /// Backing delegate for frameArrived; it is null while no handler is attached, so callers
        /// check it before invoking.
        /// </summary>
        private FrameCOneArrivedHandler frameArrivedHandlers;
        private JointsCalculated jointsCalculatedHandlers;
      
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Joints of the last processed frame, or null when the finder found none.
        /// </summary>
        internal System.Drawing.PointF[] joints = null;
        private NPCamera camera = null;
        /// <summary>
        /// Counts camera events from 1 to 4 and is reset at 4, so only every fourth frame is
        /// processed.
        /// </summary>
        private int currentFrame = 0;
        private OptionsScreen optionsScreen = null;
        private PlugCommunicator communicator;
        private CalibrationScreen calibrationScreen = null;
        private WavingDetector wavingDetector;
        private HandStabilityDetector handStableDetector = null;
        private Label displayLabel;
        /// <summary>
        /// Last message sent to the communicator; it starts empty, so the first computed message is
        /// always sent.
        /// </summary>
        private String lastMessageToInputManager;
        /// <summary>
        /// Windows Forms timer, so its Tick runs on the UI thread; it is null when no calibration
        /// is running.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Kept after calibration ends so a restart can detach its setCurrentPoint handler first.
        /// </summary>
        private CalibrationState calibrationState;
        private Button button1;
        private Label CalibrationLabel;
        private int cameraFramerate;

        public delegate void FrameCOneArrivedHandler(NPCameraFrame frame);
        /// <summary>
        /// Delegate to handle the event and send the information to the new form
        /// </summary>
        public event FrameCOneArrivedHandler frameArrived
        {
            // Synchronized makes add and remove lock on the form instance, so concurrent
            // subscriptions cannot lose an update to the combined delegate.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                frameArrivedHandlers += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                frameArrivedHandlers -= value;
            }

        }

        /// <summary>
        /// Raised with the joints of each processed frame.
        /// </summary>
        public delegate void JointsCalculated(PointF[] joints);
        public event JointsCalculated jointsCalculated
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                jointsCalculatedHandlers += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                jointsCalculatedHandlers -= value;
            }

        }

        /// <summary>
        /// Constructor of the class
        /// </summary>
        public MainScreen()
        {
            // Controls must exist before anything below or any handler touches them.
            InitializeComponent();
            this.lastMessageToInputManager = "";
            this.timer = null;
            // The options form is created before the render handler is attached because that
            // handler reads its row, column and marker values.
            this.optionsScreen = new OptionsScreen();
            this.jointsCalculated += new JointsCalculated(this.displayTwoAndThreeRender);
            this.currentFrame = 0;
            this.cameraFramerate = 120;
            this.wavingDetector = new WavingDetector();
            // The detector is given 120 while displayTwoAndThreeRender, which feeds it, runs only
            // on every fourth camera frame.
            this.handStableDetector = new HandStabilityDetector(this.cameraFramerate);
            this.communicator = new PlugCommunicator("input.position.wrist", "wrist_position");
            // This form is handed to the communicator before Init, as the object whose
            // startCalibration the communicator can call.
            this.communicator.startCalibration = this;
            this.communicator.Init();

            // Opens a two-way connection to "WB1" and adds a trigger on
            // "input.manager.calibration.start" for it.
            this.communicator.openTwoWayConnectionTo("WB1");
            this.communicator.addTrigger("WB1", "input.manager.calibration.start", false);
        }

        /// <summary>
        /// Method to release resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released when disposing is true; the base form is
            // disposed in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Method that setups the graphical interface
        /// </summary>
        private void InitializeComponent()
        {
            this.CapturedImage = new System.Windows.Forms.Panel();
            this.ResultCameraOne = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.displayCalibrated = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.calibrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.displayLabel = new Label();
            this.button1 = new Button();
            this.CalibrationLabel = new Label();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();

            // 
            // CapturedImage
            // 
            this.CapturedImage.BackColor = System.Drawing.Color.Black;
            this.CapturedImage.Location = new System.Drawing.Point(32, 56);
            this.CapturedImage.Name = "CapturedImage";
            this.CapturedImage.Size = new System.Drawing.Size(350, 290);
            this.CapturedImage.TabIndex = 1;
            //
            // ResultCameraOne
            //
            this.ResultCameraOne.BackColor = System.Drawing.Color.Black;
            this.ResultCameraOne.Location = new System.Drawing.Point(408, 55);
            this.ResultCameraOne.Name = "ResultCameraOne";
            this.ResultCameraOne.Size = new System.Drawing.Size(350, 290);
            this.ResultCameraOne.TabIndex = 5;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label2.Location = new Point(29, 40);
            this.label2.Name = "label2";
            this.label2.Size = new Size(91, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Camera 1 View";
            //
            // displayCalibrated
            //
            this.displayCalibrated.BackColor = Color.Black;
            this.displayCalibrated.Location = new Point(32, 380);
            this.displayCalibrated.Name = "displayCalibrated";
            this.displayCalibrated.Size = new Size(350, 290);
            this.displayCalibrated.TabIndex = 7;
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label3.Location = new Point(29, 363);
            this.label3.Name = "label3";
            this.label3.Size = new Size(93, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Calibrated area";
            //
            // menuStrip1
            //
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripMenuItem1});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(792, 24);
            this.menuStrip1.TabIndex = 9;
            this.menuStrip1.Text = "menuStrip1";
            //
            // toolStripMenuItem1
            //
            this.toolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
            this.calibrationToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.toolStripMenuItem3});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(59, 20);
            this.toolStripMenuItem1.Text = "Program";
            //
            // calibrationToolStripMenuItem
            //
            this.calibrationToolStripMenuItem.Name = "calibrationToolStripMenuItem";
            this.calibrationToolStripMenuItem.Size = new Size(125, 22);
            this.calibrationToolStripMenuItem.Text = "Calibration";
            this.calibrationToolStripMenuItem.Click += new EventHandler(this.openCalibrationScreen);
            //
            //optionsToolStripMenuItem
            //
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new Size(125, 22);
            this.optionsToolStripMenuItem.Text = "Options";
            this.optionsToolStripMenuItem.Click += new EventHandler(this.openOptionsScreen);
            //
            //toolStripMenuItem3
            //
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new Size(125, 22);
            this.toolStripMenuItem3.Text = "Exit";
            this.toolStripMenuItem3.Click += new EventHandler(this.Application_Exit);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new Point(405, 39);
            this.label1.Name = "label1";
            this.label1.Size = new Size(107, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Calibration border";
            //
            // displayLabel
            //
            this.displayLabel .AutoSize = true;
            this.displayLabel.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.displayLabel.Location = new Point(403, 380);
            this.displayLabel.Name = "displayLabel";
            this.displayLabel.Size = new Size(154, 25);
            this.displayLabel.TabIndex = 11;
            this.displayLabel.Text = "NOT STARTED";
            //
            // button1
            //
            this.button1.Location = new Point(408, 629);
            this.button1.Name = "button1";
            this.button1.Size = new Size(142, 41);
            this.button1.TabIndex = 12;
            this.button1.Text = "Start the calibration";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.OnStartCalibration);
            //
            //CalibrationLabel
            //
            this.CalibrationLabel.AutoSize = true;
            this.CalibrationLabel.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.CalibrationLabel.Location = new Point(410, 583);
            this.CalibrationLabel.Name = "CalibrationLabel";
            this.CalibrationLabel.Size = new Size(0, 22);
            this.CalibrationLabel.TabIndex = 13;
            //
            // MainScreen
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(792, 702);
            this.Controls.Add(this.CalibrationLabel);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.displayLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.displayCalibrated);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ResultCameraOne);
            this.Controls.Add(this.CapturedImage);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.MainMenuStrip = menuStrip1;
            this.Name = "MainScreen";
            this.Text = "QuataDor";
            this.Load += new System.EventHandler(this.environmentSetup);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Method to handle the application exiting, shuts down the second screen and release the cameras.
        /// </summary>
        private void Application_Exit(object sender, EventArgs e)
        {
            // Cameras and the communicator are closed first, then both child forms and the
            // calibration timer, and ExitThread finally ends this thread's message loop.
            CameraManager cameraManager = CameraManager.getInstance();
            cameraManager.closeCameras();
            this.communicator.Close();
            if( this.optionsScreen != null)
                 this.optionsScreen.Close();
            if (this.calibrationScreen != null)
                this.calibrationScreen.Close();
            if (this.timer != null)
                this.timer.Stop();
            System.Windows.Forms.Application.ExitThread();
        }

        /// <summary>
        /// Method to render the joints and the calibrated area
        /// </summary>
        /// <param name="joints">the joints received from the delegate</param>
        private void displayTwoAndThreeRender(PointF[] joints)
        {
            // Both panels are cleared and redrawn on every call, and the pens, brushes, font and
            // graphics made here are disposed at the end.
            Graphics graph = this.ResultCameraOne.CreateGraphics();
            graph.Clear(Color.Black);
            SolidBrush brush = new SolidBrush(Color.White);
            SolidBrush brushText = new SolidBrush(Color.Blue);
            Font font = new Font("Arial", 16);
            Graphics graphCalibrated = this.displayCalibrated.CreateGraphics();
            graphCalibrated.Clear(Color.Black);
            SolidBrush brushCalibrated = new SolidBrush(Color.White);

            CalibrationBoard board = CalibrationBoard.getCalibrationBoard();

            for (int i = 0; i < joints.Length; i++)
            {
                // The X coordinate is mirrored: with a capture width W, a joint at X = 100 is
                // drawn at W - 100.
                int x = CalibrationBoard.CAPTURE_WIDTH - (int)joints[i].X;
                int y = (int)joints[i].Y;
                // Only the first joint feeds the detectors and the wrist message, so with several
                // markers their points do not arrive interleaved.
                bool waving = i == 0 && wavingDetector.detectWaving(x);
                // Both detectors are still called for the first joint even when one of them
                // already returns true.
                bool holding = i == 0 && handStableDetector.detectHolding(x, y);

                // The coordinate label goes 10 px right of and 10 px above the point; when its
                // measured width would run past the right edge it moves to the left, e.g. width
                // 150 at x = W - 50 gives textX = x - 160.
                int textX = x + 10;
                int textY = y - 10;
                String drawString = "X = " + x.ToString() + " Y = " + y.ToString();
                SizeF stringSize = graph.MeasureString(drawString, font);
                if (x + stringSize.Width > CalibrationBoard.CAPTURE_WIDTH)
                {
                    textX = x - (int)stringSize.Width - 10;
                }
                graph.DrawString(drawString, font, brushText, textX, textY);
                // The dot is drawn only when the point lies inside 0..W-1 and 0..H-1.
                if ((x >= 0 && x < CalibrationBoard.CAPTURE_WIDTH) && (y >= 0 && y < CalibrationBoard.CAPTURE_HEIGHT))
                    graph.FillEllipse(brush, x - 5, y - 5, 10, 10);
                // The red frame spans from the board's upperLeft corner to upperRight.X and
                // downLeft.Y, and is redrawn for each joint.
                using (Pen pen = new Pen(Color.Red)) graph.DrawRectangle(pen, new Rectangle(board.upperLeft.X, board.upperLeft.Y, board.upperRight.X - board.upperLeft.X, board.downLeft.Y - board.upperLeft.Y));
                Point calibratedJoint = board.calibratePoints(x, y);
                // Unlike the raw point, the calibrated point is accepted up to and including W and
                // H.
                if (calibratedJoint.X >= 0 && calibratedJoint.X <= CalibrationBoard.CAPTURE_WIDTH && calibratedJoint.Y >= 0 && calibratedJoint.Y <= CalibrationBoard.CAPTURE_HEIGHT)
                    graphCalibrated.FillEllipse(brush, calibratedJoint.X - 5, calibratedJoint.Y - 5, 10, 10);

                GridBoard gridBoard = GridBoard.getGridBoard(CalibrationBoard.CAPTURE_WIDTH, CalibrationBoard.CAPTURE_HEIGHT);
                // Row and column counts are parsed from the option text on every joint;
                // non-integer text throws FormatException here, which reaches the catch in
                // FrameArrivesCameraOne and drops that frame.
                gridBoard.drawGrid(graphCalibrated, int.Parse(this.optionsScreen.rowValue.Text), int.Parse(this.optionsScreen.colValue.Text));
                String quadrant = gridBoard.getCurrentQuadrant(calibratedJoint, int.Parse(this.optionsScreen.rowValue.Text), int.Parse(this.optionsScreen.colValue.Text));
                String messageToManager = "";
                // After this check lastQuadrant always equals the quadrant just computed.
                if (quadrant != this.lastQuadrant)
                {
                    this.lastQuadrant = quadrant;
                }

                // Holding outranks waving, and anything else is sent as UNKNOWN, e.g.
                // "HAND_STABLE[" + quadrant + "]".
                if(holding)
                {
                    messageToManager = "HAND_STABLE[" + this.lastQuadrant  + "]";
                }
                else if (waving)
                {
                    messageToManager = "WAIVING_DETECTED[" + this.lastQuadrant  + "]";
                }
                else {
                    messageToManager = "UNKNOWN[" + this.lastQuadrant + "]";
                }
                
                // Only the first joint reports, and only on a change; since the quadrant is in the
                // text, moving to another quadrant with the same state also sends a message.
                if(i == 0 && this.lastMessageToInputManager != messageToManager)
                {
                    this.lastMessageToInputManager = messageToManager;
                    this.displayLabel.Text = messageToManager;
                    this.communicator.sendMessage(messageToManager);
                }
            }
            brushText.Dispose();
            brush.Dispose();
            font.Dispose();
            graph.Dispose();
            graphCalibrated.Dispose();
            brushCalibrated.Dispose();
        }


        /// <summary>
        /// Method called when the frame arrives: draws the frame, finds the joints and notifies the listeners.
        /// </summary>
        /// <param name="cameraOne">the camera to read the frame from</param>
        private void FrameArrivesCameraOne(NPCamera cameraOne)
        {
            // Declared outside the try so the catch can free a frame that is still held.
            NPCameraFrame frame = null;
            try { 
                CalibrationBoard board = CalibrationBoard.getCalibrationBoard();
                // The counter advances even when no camera is present.
                currentFrame++;
                if (cameraOne != null)
                {
                    // Get Frame
                    frame = cameraOne.GetFrame(0);
                    if (frame == null)
                        return;
                    // The counter runs 1, 2, 3 and resets on 4; frames 1 to 3 are only freed
                    // below.
                    if (currentFrame % 4 == 0)
                    {
                        currentFrame = 0;
                        if (frameArrivedHandlers != null)
                            frameArrivedHandlers(frame);
                        //Draw Image
                        cameraOne.DrawFrame(frame, this.CapturedImage.Handle.ToInt32());

                        //Find Joints
                        JointFinder finder = JointFinder.getJointFinder(this.optionsScreen.markersNumber.SelectedIndex + 1);
                        joints = finder.getJoints(frame);
                        // With no joints the frame is freed and jointsCalculated is not raised, so
                        // the earlier drawings stay on screen.
                        if (joints == null)
                        {
                            frame.Free();
                            return;
                        }

                        //Draw a second screen
                        if (jointsCalculatedHandlers != null)
                            jointsCalculatedHandlers(joints); 
                    }
                    frame.Free();
                }
                else
                {
                    // Reached when environmentSetup found no camera and called this method with
                    // null.
                    MessageBox.Show("No camera has been detected");
                    System.Windows.Forms.Application.Exit();
                }
            }
            catch (Exception e)
            {
                // Exceptions from this method or from any handler are logged and that frame is
                // dropped and freed.
                Console.WriteLine("Exception: " + e + " " + e.StackTrace);
                // Exceptions from this method or from any handler it raises are logged, and that
                // frame is dropped and freed.
                if (frame != null)
                    frame.Free();
            }
           
        }

        /// <summary>
        /// Joins the first camera's frames to FrameArrivesCameraOne; with no camera, lets it report so.
        /// </summary>
        private void environmentSetup(object sender, EventArgs e)
        {
            // Runs on the form's Load event and takes cameraOne from the CameraManager instance.
            this.camera = CameraManager.getInstance().cameraOne;
            if (this.camera != null)
                this.camera.FrameAvailable += new _INPCameraEvents_FrameAvailableEventHandler(this.FrameArrivesCameraOne);
            else
                this.FrameArrivesCameraOne(null);
        }

        private void openOptionsScreen(object sender, EventArgs e)
        {
            // The options form is modal and reused; a form shown with ShowDialog is hidden rather
            // than disposed on Close, so its values stay readable by the render handler.
            this.optionsScreen.ShowDialog();
        }

        private void openCalibrationScreen(object sender, EventArgs e)
        {
            // Each click makes a new calibration screen that gets joints until it is disposed.
            this.calibrationScreen = new CalibrationScreen();
            this.calibrationScreen.Disposed += new EventHandler(this.calibrationScreenDisposed);
            this.jointsCalculated += new JointsCalculated(this.calibrationScreen.extractFromJoints);
            this.calibrationScreen.Show();
        }

        private void calibrationScreenDisposed(object sender, EventArgs e)
        {
            // A new delegate with the same target and method compares equal, so this removes the
            // disposed screen's own handler.
            this.jointsCalculated -= new JointsCalculated(((CalibrationScreen)sender).extractFromJoints);
        }

        public void startCalibration()
        {  
            // BeginInvoke queues OnStartCalibration on the form's UI thread and returns at once,
            // so a caller on another thread does not touch controls or the timer directly.
            this.BeginInvoke(new EventHandler(this.OnStartCalibration), this, EventArgs.Empty);
        }

        private void OnStartCalibration(object sender, EventArgs e)
        {
            // A restart stops the running timer and detaches the old state so two states never
            // receive joints at once.
            if (this.timer != null)
                this.timer.Stop();
            if (this.calibrationState != null)
                this.jointsCalculated -= new JointsCalculated(this.calibrationState.setCurrentPoint);
            this.calibrationState = new CalibrationState();
            this.jointsCalculated += new JointsCalculated(this.calibrationState.setCurrentPoint);
            this.timer = new Timer();
            this.timer.Interval = 3000;  
            // The first step runs at once and is shown and sent on
            // "input.position.wrist.calibration.status"; later steps follow every 3000 ms.
            this.calibrationState.changeState();
            this.CalibrationLabel.Text = this.calibrationState.currentStateMessage;
            this.communicator.sendMessage("CALIBRATION[" + this.calibrationState.currentStateMessage + "]", "input.position.wrist.calibration.status");
            this.timer.Tick += new EventHandler(this.calibrationStateChanged);
            this.timer.Start();
        }

        private void calibrationStateChanged(object sender, EventArgs e)
        {
            // Each tick advances one step and reports it; at EndState the state stops getting
            // joints and the timer is stopped and cleared.
            this.calibrationState.changeState();
            this.CalibrationLabel.Text = this.calibrationState.currentStateMessage;
            this.communicator.sendMessage("CALIBRATION[" + this.calibrationState.currentStateMessage + "]", "input.position.wrist.calibration.status");
            if(this.calibrationState.currentState == CalibrationStateStates.EndState)
            {
                this.jointsCalculated -= new JointsCalculated(this.calibrationState.setCurrentPoint);
                this.timer.Stop();
                this.timer = null;
            }

        }

       
    }
}
