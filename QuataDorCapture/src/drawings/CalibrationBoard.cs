/*
 * Keeps one shared set of four raw screen corners in capture coordinates, persists them as "x,y"
 * lines in calibrationData.txt, and derives an axis-aligned rectangle from them. getPointsFromDisk
 * runs on first access, falls back to the full capture area for missing corners and then rebuilds
 * the rectangle. Calibration later overwrites the raw fields, saves them and rebuilds.
 * calibratePoints maps a raw coordinate into 0..CAPTURE_WIDTH by 0..CAPTURE_HEIGHT using that
 * rectangle.
 */
using System;
using System.Drawing;
using System.IO;

namespace QuataDorCapture.drawings
{
    class CalibrationBoard
    {
        private static CalibrationBoard calibrationBoard = null; //return the instance created

        public const int CAPTURE_WIDTH = 350;
        public const int CAPTURE_HEIGHT = 290;

        //real points
        public Point upperLeftRec, downLeftRec, upperRightRec, downRightRec;
        
        //calibrated points
        public Point upperLeft, downLeft, upperRight, downRight;

        private CalibrationBoard()
        {
            getPointsFromDisk();
         
        }

        public static CalibrationBoard getCalibrationBoard()
        {
            if (calibrationBoard == null)
            {
                calibrationBoard = new CalibrationBoard() ;
            }
            return calibrationBoard;
        }

        /// <summary>
        /// Reads corners in the order upper left, bottom left, upper right, bottom right, matching
        /// savePointsToDisk; a failure partway leaves the later fields at their previous values.
        /// </summary>
        public void getPointsFromDisk()
        {
            try{
                TextReader pointReader = new StreamReader("calibrationData.txt");
                upperLeftRec = getLineFromPoint(pointReader.ReadLine());
                downLeftRec = getLineFromPoint(pointReader.ReadLine());
                upperRightRec = getLineFromPoint(pointReader.ReadLine());
                downRightRec = getLineFromPoint(pointReader.ReadLine());
                pointReader.Close();
            }
            catch
            {
                System.Console.Out.WriteLine("Problems reading the calibrationData.txt");
            }

            // Point.Empty is (0,0), so a corner that is missing, unparsable or actually saved as
            // 0,0 gets the capture-area default.
            if( upperLeftRec == Point.Empty ) upperLeftRec = new Point(0,0);
            if( downLeftRec == Point.Empty) downLeftRec = new Point(0, CAPTURE_HEIGHT);
            if (downRightRec == Point.Empty) downRightRec = new Point(CAPTURE_WIDTH, CAPTURE_HEIGHT);
            if (upperRightRec == Point.Empty) upperRightRec = new Point(CAPTURE_WIDTH, 0);

            initializeCalibrationPoints();
        }

        /// <summary>
        /// Parses the first two comma-separated parts; null, a line without a comma, or non-integer
        /// parts give Point.Empty, e.g. "12,34" gives (12,34) and "12," gives Point.Empty.
        /// </summary>
        private Point getLineFromPoint(String point)
        {
            try
            {
                if (point == null) return Point.Empty;                
                if( ! point.Contains(",") ) return Point.Empty;

                String[] coords = point.Split(',');
                return new Point(int.Parse(coords[0]), int.Parse(coords[1]));
            }catch(Exception e)
            {
                Console.Out.WriteLine("Problems reading from file: " + e.Message);
                return Point.Empty;
            }
        }

        public void savePointsToDisk()
        {
            TextWriter pointWriter = new StreamWriter("calibrationData.txt");

            pointWriter.WriteLine(upperLeftRec.X + ","+ upperLeftRec.Y);
            pointWriter.WriteLine(downLeftRec.X + ","+downLeftRec.Y);
            pointWriter.WriteLine(upperRightRec.X + "," + upperRightRec.Y);
            pointWriter.WriteLine(downRightRec.X + "," + downRightRec.Y);

            pointWriter.Close();
        }


        /// <summary>
        /// upperLeft.X equals downLeft.X after initializeCalibrationPoints, so x is clamped at the
        /// left edge and scaled from it. For example, edges 50 and 300 map x = 175 to 125 / 250 *
        /// 350 = 175. y runs from upperLeft.Y to downLeft.Y onto 0..290, and Convert.ToInt32 rounds
        /// halves to even.
        /// </summary>
        internal Point calibratePoints(int xCoord, int yCoord)
        {
            Point calibratedPoint = new Point(xCoord,yCoord);

            if (xCoord < upperLeft.X)
                calibratedPoint.X = 0;
            else
                if (xCoord > upperRight.X)
                    calibratedPoint.X = CAPTURE_WIDTH;
                else
                    if (upperRight.X - downLeft.X <= 0)
                        calibratedPoint.X = CAPTURE_WIDTH;
                    else
                        calibratedPoint.X = Convert.ToInt32(((float)(xCoord - downLeft.X) / (upperRight.X - downLeft.X)) * CAPTURE_WIDTH);

            if (yCoord < upperLeft.Y)
                calibratedPoint.Y = 0;
            else
                if (yCoord > downLeft.Y)
                    calibratedPoint.Y = CAPTURE_HEIGHT;
                else
                    if (downLeft.Y - upperLeft.Y <= 0)
                        calibratedPoint.Y = CAPTURE_HEIGHT;
                    else
                        calibratedPoint.Y = Convert.ToInt32(((float)(yCoord - upperLeft.Y) / (downLeft.Y - upperLeft.Y)) * CAPTURE_HEIGHT);

            return calibratedPoint;
        }

        /// <summary>
        /// Averages each pair of raw corners sharing an edge, with integer truncation, e.g. UL
        /// (10,20), DL (14,280), UR (330,24), DR (340,284) give left 12, top 22, right 335, bottom
        /// 282.
        /// </summary>
        internal void initializeCalibrationPoints()
        {
            upperLeft.X = (upperLeftRec.X + downLeftRec.X) / 2;
            upperLeft.Y = (upperLeftRec.Y + upperRightRec.Y) / 2;

            upperRight.X = (upperRightRec.X + downRightRec.X) / 2;
            upperRight.Y = (upperRightRec.Y + upperLeftRec.Y) / 2;

            downLeft.X = (downLeftRec.X + upperLeftRec.X) / 2;
            downLeft.Y = (downLeftRec.Y + downRightRec.Y) / 2;

            downRight.X = (upperRightRec.X + downRightRec.X) / 2;
            downRight.Y = (downRightRec.Y + downLeftRec.Y) / 2;
        }
    }
}
