/*
 * Main window that ties calibration, glove polling, gesture matching and messaging together. The
 * constructor starts the AirPlug communicator, loads thresholds into the shared handDefinition,
 * fills U1 to U5 and starts a 200 ms timer. Each tick polls the glove, classifies the fingers
 * against handDefinition, sends the gesture name only when it changes and updates the labels.
 * Typing in U1 to U5 changes upper thresholds in handDefinition, and the next tick sees the change
 * because it builds a new analyser. Closing stops the timer, then closes the communicator and the
 * serial port.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using FistStateDetector;
using RS232Serial;
using FistStateDetector.definitions;
using AirPlugUtility;

namespace FistStateDetector
{
    public partial class FistStateDetector : Form
    {
        public FistStateDetector()
        {
            InitializeComponent();
            periodOfReading = 200;
            lastHandDisplay = "";
           
                communicator = new AirPlugCommunicator(
                    "input.shape.fingers",
                    "finger_shape");
                communicator.Init();
            
          
            
          
           DataReader reader = new DataReader();
           // getPointsFromDisk always returns a HandDefinition, and its getFinger falls back to
           // 5,5, so the lookups below never get null.
           handDefinition = reader.getPointsFromDisk();

           // Setting a box's Text fires TextChanged, and setHandDefinitionValue stores that value
           // as the upper threshold again; the loaded down threshold stays.
           FingerDefinition finger = handDefinition.getFinger(FingerType.First);
           U1.Text = finger.upperThreshold.ToString();

           finger = handDefinition.getFinger(FingerType.Second);
           U2.Text = finger.upperThreshold.ToString();

           finger = handDefinition.getFinger(FingerType.Third);
           U3.Text = finger.upperThreshold.ToString();

           finger = handDefinition.getFinger(FingerType.Fourth);
           U4.Text = finger.upperThreshold.ToString();

           finger = handDefinition.getFinger(FingerType.Fifth);
           U5.Text = finger.upperThreshold.ToString();
           

           dataGloveProcessed += lightUpTheLabels;

           handGestureHolder = new HandGesturesHolder();

           // This is the Windows Forms timer, so Tick runs on the UI thread and the glove read
           // inside it blocks the window for at least its 100 ms wait.
           timer = new Timer();
           timer.Tick += new EventHandler(TimerHandler);
           timer.Interval = periodOfReading; 

            timer.Start();
        }

        private void TimerHandler(Object myObject, EventArgs myEventArgs)
        {

            // While the port cannot be opened this returns null and the tick does nothing; the
            // next tick tries to open it again.
            DataGloveReader dataGlove = DataGloveReader.getDataGlove();

            if (dataGlove != null)
            {
                GloveDataAnalyser analyzer = new GloveDataAnalyser(handDefinition);
                // Empty or null glove data gives a null hand, which getHandGestureType maps to
                // Unknown.
                Hand hand = analyzer.currentHandPosture(dataGlove.getData());

                string display = handGestureHolder.getHandGestureType(hand).ToString();

                // lastHandDisplay starts empty, so the first gesture is always sent; ticks reading
                // Unknown, Unknown, Victory send Unknown once and then Victory.
                if (lastHandDisplay != display)
                {

                    lastHandDisplay = display;
                    communicator.sendMessage(display);

                }

                DataGloveProcessed userInterfaceInvoker = new DataGloveProcessed(lightUpTheLabels);
                // Called from the UI thread, Invoke runs lightUpTheLabels right away.
                this.Invoke(userInterfaceInvoker, hand, display);
            }
            
        }
       
        

        private delegate void DataGloveProcessed(Hand hand, string display);

        private event DataGloveProcessed dataGloveProcessed;


       
              

              private void lightUpTheLabels(Hand hand, String gestureDisplay)
              {
                  if (hand != null)
                  {
                      showOutputToUser(hand.getFinger(FingerType.First).fingerState, "1");

                      showOutputToUser(hand.getFinger(FingerType.Second).fingerState, "2");

                      showOutputToUser(hand.getFinger(FingerType.Third).fingerState, "3");

                      showOutputToUser(hand.getFinger(FingerType.Fourth).fingerState, "4");

                      showOutputToUser(hand.getFinger(FingerType.Fifth).fingerState, "5");
                  }

                  display.Text = gestureDisplay;
              }

              private void showOutputToUser(FingerState state, string endingOfLabelControl)
              {
                  // The suffix "1" selects LU1 and LD1 by control Name; an Unknown state matches
                  // neither branch, so both labels keep their previous visibility.
                  Label top = (Label)Controls["LU" + endingOfLabelControl];
                  Label bottom = (Label)Controls["LD" + endingOfLabelControl];
                  if (state == FingerState.Open)
                  {
                      top.Visible = true;
                      bottom.Visible = false;
                  }

                  if (state == FingerState.Closed)
                  {
                      top.Visible = false;
                      bottom.Visible = true;
                  }
              }

              /// <summary>
              /// Saves the thresholds currently in memory, including edits typed into U1 to U5.
              /// </summary>
              private void saveData(object sender, EventArgs e)
              {
                  DataReader reader = new DataReader();
                  reader.savePointsToDisk(handDefinition);
              }

              private void setHandDefinitionValue(object sender, EventArgs e)
              {
                  TextBox box = (TextBox)sender;
                  FingerDefinition finger = null;
                      // Only U1 to U5 are wired to this handler; any other name would leave finger
                      // null.
                      switch (box.Name)
                      {

                          case "U1":
                              finger = handDefinition.getFinger(FingerType.First);
                              break;

                          case "U2":
                              finger = handDefinition.getFinger(FingerType.Second);
                              break;

                          case "U3":
                              finger = handDefinition.getFinger(FingerType.Third);
                              break;

                          case "U4":
                              finger = handDefinition.getFinger(FingerType.Fourth);
                              break;

                          case "U5":
                              finger = handDefinition.getFinger(FingerType.Fifth);
                              break;
                      }


                      int value;
                      // Text that is not an integer, such as an empty box while typing, is ignored
                      // and the last parsed value stays.
                      if (!int.TryParse(box.Text, out value))
                          return;

                      // Only the upper threshold is edited. With down 100 and upper typed as 80, a
                      // reading of 90 is Open because the down check comes first, 101 is Closed,
                      // and no Unknown band remains.
                      finger.upperThreshold = value;

                      // Stores the finger back, which keeps a 5,5 default from getFinger that was
                      // not yet in the table.
                      handDefinition.addFinger(finger.fingerType, finger);
              }

        /// <summary>
        /// Shared by the text boxes, each tick's analyser and saveData.
        /// </summary>
        HandDefinition handDefinition = null;
        private int periodOfReading;
        private Timer timer;
        HandGesturesHolder handGestureHolder;
        /// <summary>
        /// The last gesture name sent, compared on each tick.
        /// </summary>
        private string lastHandDisplay;

        /// <summary>
        /// The timer is stopped first so that no tick reads the port after it is closed.
        /// </summary>
        private void closeForm(object sender, FormClosedEventArgs e)
        {
            if (timer != null)
                timer.Stop();

            communicator.removeAllTriggers();

            if (communicator != null)
                communicator.Close();

            // If the port is not open, getDataGlove tries to open it here before it is closed;
            // Close also clears the singleton.
            DataGloveReader reader = DataGloveReader.getDataGlove();
            if(reader != null)
                reader.Close();
          

            // Ends the message loop started by Application.Run.
            Application.ExitThread();
        }

        AirPlugCommunicator communicator;

      
    }
}
