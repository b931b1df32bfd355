/*
 * Drives the calibration sequence: each changeState call advances one step, and setCurrentPoint
 * records the latest marker position so that the next changeState can store it as the corner being
 * asked for. Corners are written into the shared CalibrationBoard instance. After the bottom-left
 * corner, the raw corners are saved and the calibrated rectangle is rebuilt. A wrong marker count
 * switches to Unknown, which this class never leaves, and EndState matches no branch, so further
 * changeState calls do nothing.
 */
using System.Drawing;
using QuataDorCapture.drawings;

namespace QuataDorCapture.calibration
{
    class CalibrationState
    {
        public string currentStateMessage;
        public CalibrationStateStates currentState;

        Point point;
        public CalibrationState()
        {
            point = new Point();
            currentState = CalibrationStateStates.StartState;
            currentStateMessage = "Calibration started, please wait for instructions";
        }

        /// <summary>
        /// Expects exactly one marker; with zero or several, the stored point is left unchanged and
        /// the message and state report the error.
        /// </summary>
        public void setCurrentPoint(PointF[] points)
        {
            if(points.Length != 1)
            {
                currentStateMessage = "Wrong number of markers detected! Only one marker should be used in the calibration phase";
                currentState = CalibrationStateStates.Unknown;
                return;
            }
            // X is truncated and then mirrored across the capture width, e.g. X = 100.7 gives 350
            // - 100 = 250; Y is only truncated.
            point.X = CalibrationBoard.CAPTURE_WIDTH-(int)(points[0].X);
            point.Y = (int)(points[0].Y);
        }

        internal void changeState()
        {
            if (currentState == CalibrationStateStates.Unknown)
                return;
            

            CalibrationBoard board = CalibrationBoard.getCalibrationBoard();

            // The first call keeps the start message and only moves to CalibrationStarted; the
            // corner prompts begin on the second call.
            if(currentState == CalibrationStateStates.StartState)
            {
                currentStateMessage = "Calibration started, please wait for instructions";
                currentState = CalibrationStateStates.CalibrationStarted;
            }
            else
                if (currentState == CalibrationStateStates.CalibrationStarted)
                {
                    currentStateMessage = "Point to the upper left corner of the screen";
                    currentState = CalibrationStateStates.UpperLeft;
                }
                else
                    if (currentState == CalibrationStateStates.UpperLeft)
                    {
                        // Stores the point seen while the upper-left prompt was shown, so
                        // setCurrentPoint must run before this call.
                        board.upperLeftRec = point;
                        currentStateMessage = "Point to the upper right corner of the screen";
                        currentState = CalibrationStateStates.UpperRight;
                    }
                    else
                        if (currentState == CalibrationStateStates.UpperRight)
                        {
                            board.upperRightRec = point;
                            currentStateMessage = "Point to the bottom right corner of the screen";
                            currentState = CalibrationStateStates.BottomRight;
                        }
                        else
                            if (currentState == CalibrationStateStates.BottomRight)
                            {
                                board.downRightRec = point;
                                currentStateMessage = "Point to the bottom left corner of the screen";
                                currentState = CalibrationStateStates.BottomLeft;
                            }
                            else
                                if (currentState == CalibrationStateStates.BottomLeft)
                                {
                                    board.downLeftRec = point;
                                    currentStateMessage = "System calibrated, thank you.";
                                    currentState = CalibrationStateStates.EndState;
                                    // The file gets the raw corners; initializeCalibrationPoints
                                    // then averages them into the rectangle used by
                                    // calibratePoints.
                                    board.savePointsToDisk();
                                    board.initializeCalibrationPoints();
                                }
        }
    }
}
