/*
 * Draws a dashed green grid over a fixed-size area and maps a calibrated point to its grid cell as
 * "row,column", counted from zero. One shared instance holds the pen and the size given on the
 * first getGridBoard call.
 */
using System;
using System.Drawing;

namespace QuataDorCapture.drawings
{
    class GridBoard
    {
        private static GridBoard gridBoard;
        public Pen pen;
        public int width;
        public int height;

        private GridBoard(int width, int height) 
        {
            pen = new Pen(new SolidBrush(System.Drawing.Color.Green));
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.width = width;
            this.height = height;
        }

        internal void drawGrid(Graphics g,int rows,int cols)
        {
            // The step is rounded and lines are drawn only strictly inside the area, e.g. height
            // 290 with 3 rows gives 97 and lines at 97 and 194.
            int rowHeight = Convert.ToInt32((float)this.height / rows);

            int start = rowHeight;
            while (start < this.height)
            {
                g.DrawLine(pen, 0, start, width, start);
                start = start + rowHeight;
            }

            int columnWidth = Convert.ToInt32((float)this.width / cols);

            start = columnWidth;
            while (start < this.width)
            {
                g.DrawLine(pen, start, 0, start, this.height);
                start = start + columnWidth;
            }
        }

        internal static GridBoard getGridBoard(int width, int height)
        {
            // Width and height are taken only on the first call; later arguments are ignored.
            if (gridBoard == null)
            {
                gridBoard = new GridBoard(width, height);
            }
            return gridBoard;
        }


        /// <summary>
        /// Coordinates equal to 0 or the capture size are where calibratePoints clamps out-of-range
        /// positions, so they are reported as OUTSIDE; zero rows or columns also give OUTSIDE.
        /// </summary>
        public String getCurrentQuadrant(Point calibratedPoint, int rows, int cols)
        {
            // check if the point is in black zone
            if (
                   rows == 0 ||
                   cols == 0 ||
                   calibratedPoint.X == 0 ||
                   calibratedPoint.Y == 0 ||
                   calibratedPoint.X == CalibrationBoard.CAPTURE_WIDTH ||
                   calibratedPoint.Y == CalibrationBoard.CAPTURE_HEIGHT
               )
                return "OUTSIDE";

            // For example, height 290 with 4 rows gives 72 per row, so y = 289 gives 4, which is
            // limited to row 3.
            int windowHeightPerQuad = this.height / rows;
            int windowWidthPerQuad = this.width / cols;

            // The rounded-down quadrant size leaves a strip at the far edges, counted in the last row
            // and column.
            int currentQuadY = Math.Min(calibratedPoint.Y / windowHeightPerQuad, rows - 1);
            int currentQuadX = Math.Min(calibratedPoint.X / windowWidthPerQuad, cols - 1);

            return (currentQuadY.ToString() + "," + currentQuadX.ToString());
        }
    }
}
