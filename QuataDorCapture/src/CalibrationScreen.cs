/*
 * A form whose selected corner radio button decides which corner of the shared CalibrationBoard
 * receives the incoming marker position. MainScreen passes each frame's marker array to
 * extractFromJoints, which mirrors X and calls setPoint. setPoint writes the point into the board
 * field for the selected corner and then calls PaintScreen, which redraws the four corner dots. OK
 * saves the board's points, calls initializeCalibrationPoints on the board, and closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuataDorCapture.drawings;

namespace QuataDorCapture
{
    /// <summary>
    /// Lets the user choose a corner; each single-marker frame then stores that marker's mirrored
    /// position as the chosen corner on the shared CalibrationBoard.
    /// </summary>
    public class CalibrationScreen : Form
    {
        /// <summary>
        /// Created and disposed inside each PaintScreen call, so it is only valid during that call.
        /// </summary>
        private Graphics g;
        private RadioButton selectedOption;
        private System.Windows.Forms.RadioButton upperLeftRadio;
        private System.Windows.Forms.RadioButton downLeftRadio;
        private System.Windows.Forms.RadioButton upperRightRadio;
        private System.Windows.Forms.RadioButton downRightRadio;
        private System.Windows.Forms.Button okButton;
        public bool isShown;
        private RadioButton noMeasureRadio;
        private GroupBox measureBox;
        private Panel panelCalibration;
        /// <summary>
        /// Taken from getCalibrationBoard, which the class summary describes as the shared board,
        /// so corners written here change the board that MainScreen's live display reads.
        /// </summary>
        private CalibrationBoard board = null;
        private System.ComponentModel.IContainer components = null;

        public CalibrationScreen()
           
        {
                this.InitializeComponent();
                this.board = CalibrationBoard.getCalibrationBoard();
                this.isShown = false;
                // noMeasureRadio matches no case in setPoint, so no corner is written until a
                // corner is picked.
                this.selectedOption = this.noMeasureRadio;   
        }
       
        public void extractFromJoints(PointF[] points)
        {
            // Only frames with exactly one marker are used; frames with zero or several markers
            // are ignored.
            if (points.Length != 1)
                return;
            // X is cast to int, which truncates toward zero, and then mirrored. With a capture
            // width of 350, X = 100.7 becomes 100 and then 250.
            this.setPoint(CalibrationBoard.CAPTURE_WIDTH - (int)points[0].X, (int)points[0].Y);
        }

        internal void setPoint(int x, int y)
        {
            
            Point measurePoint = new Point(x, y);
            // The match is on the Name strings set in InitializeComponent. Renaming a radio button
            // there without updating this switch silently stops its corner from being recorded.
            switch (this.selectedOption.Name)
            {
                case "upperLeftRadio":
                    this.board.upperLeftRec = measurePoint;
                    break;
                case "upperRightRadio":
                    this.board.upperRightRec = measurePoint;
                    break;
                case "downLeftRadio":
                    this.board.downLeftRec = measurePoint;
                    break;
                case "downRightRadio":
                    this.board.downRightRec = measurePoint;
                    break;
            }
            // Redraws after every accepted frame, including frames where No Measure is selected
            // and nothing was written.
            this.PaintScreen();
            
            
        }

        internal void PaintScreen()
        {
            // Drawing goes straight onto the panel and is not kept, so a repaint of the panel by
            // Windows can erase the dots until the next setPoint call.
            g = this.panelCalibration.CreateGraphics();
            g.Clear(Color.Black);
            // Dots start at the stored point rather than being centred on it, so each dot sits
            // down and to the right of the measured position.
            using (SolidBrush brush = new SolidBrush(Color.Blue)) g.FillEllipse(brush,this.board.upperLeftRec.X, this.board.upperLeftRec.Y,10,10);
            using (SolidBrush brush = new SolidBrush(Color.Yellow)) g.FillEllipse(brush, this.board.upperRightRec.X, this.board.upperRightRec.Y, 10, 10);
            using (SolidBrush brush = new SolidBrush(Color.Green)) g.FillEllipse(brush, this.board.downLeftRec.X, this.board.downLeftRec.Y, 10, 10);
            using (SolidBrush brush = new SolidBrush(Color.Red)) g.FillEllipse(brush, this.board.downRightRec.X, this.board.downRightRec.Y, 10, 10);
            g.Dispose();
        }

        private void catchRadioSelection(object sender, MouseEventArgs e)
        {
           // The selection is tracked through MouseClick, so choosing a radio button with the
           // keyboard does not change it.
           this.selectedOption = (System.Windows.Forms.RadioButton)sender;
        }

        private void ok_button(object sender, EventArgs e)
        {
            this.board.savePointsToDisk();
            this.board.initializeCalibrationPoints();
            // Closing a form opened with Show also disposes it, which raises Disposed; MainScreen
            // uses that event to unsubscribe extractFromJoints.
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.upperLeftRadio = new System.Windows.Forms.RadioButton();
            this.downLeftRadio = new System.Windows.Forms.RadioButton();
            this.upperRightRadio = new System.Windows.Forms.RadioButton();
            this.downRightRadio = new System.Windows.Forms.RadioButton();
            this.okButton = new System.Windows.Forms.Button();
            this.noMeasureRadio = new System.Windows.Forms.RadioButton();
            this.measureBox = new System.Windows.Forms.GroupBox();
            this.panelCalibration = new System.Windows.Forms.Panel();
            this.measureBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // upperLeftRadio
            // 
            this.upperLeftRadio.AutoSize = true;
            this.upperLeftRadio.Location = new System.Drawing.Point(6, 19);
            this.upperLeftRadio.Name = "upperLeftRadio";
            this.upperLeftRadio.Size = new System.Drawing.Size(75, 17);
            this.upperLeftRadio.TabIndex = 1;
            this.upperLeftRadio.TabStop = true;
            this.upperLeftRadio.Text = "Upper Left";
            this.upperLeftRadio.UseVisualStyleBackColor = true;
            this.upperLeftRadio.MouseClick += new System.Windows.Forms.MouseEventHandler(this.catchRadioSelection);
            // 
            // downLeftRadio
            // 
            this.downLeftRadio.AutoSize = true;
            this.downLeftRadio.Location = new System.Drawing.Point(6, 42);
            this.downLeftRadio.Name = "downLeftRadio";
            this.downLeftRadio.Size = new System.Drawing.Size(74, 17);
            this.downLeftRadio.TabIndex = 2;
            this.downLeftRadio.TabStop = true;
            this.downLeftRadio.Text = "Down Left";
            this.downLeftRadio.UseVisualStyleBackColor = true;
            this.downLeftRadio.MouseClick += new System.Windows.Forms.MouseEventHandler(this.catchRadioSelection);
            // 
            // upperRightRadio
            // 
            this.upperRightRadio.AutoSize = true;
            this.upperRightRadio.Location = new System.Drawing.Point(113, 19);
            this.upperRightRadio.Name = "upperRightRadio";
            this.upperRightRadio.Size = new System.Drawing.Size(82, 17);
            this.upperRightRadio.TabIndex = 3;
            this.upperRightRadio.TabStop = true;
            this.upperRightRadio.Text = "Upper Right";
            this.upperRightRadio.UseVisualStyleBackColor = true;
            this.upperRightRadio.MouseClick += new System.Windows.Forms.MouseEventHandler(this.catchRadioSelection);
            // 
            // downRightRadio
            // 
            this.downRightRadio.AutoSize = true;
            this.downRightRadio.Location = new System.Drawing.Point(113, 42);
            this.downRightRadio.Name = "downRightRadio";
            this.downRightRadio.Size = new System.Drawing.Size(81, 17);
            this.downRightRadio.TabIndex = 4;
            this.downRightRadio.TabStop = true;
            this.downRightRadio.Text = "Down Right";
            this.downRightRadio.UseVisualStyleBackColor = true;
            this.downRightRadio.MouseClick += new System.Windows.Forms.MouseEventHandler(this.catchRadioSelection);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(300, 387);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.ok_button);
            // 
            // noMeasureRadio
            // 
            this.noMeasureRadio.AutoSize = true;
            this.noMeasureRadio.Checked = true;
            this.noMeasureRadio.Location = new System.Drawing.Point(6, 65);
            this.noMeasureRadio.Name = "noMeasureRadio";
            this.noMeasureRadio.Size = new System.Drawing.Size(83, 17);
            this.noMeasureRadio.TabIndex = 6;
            this.noMeasureRadio.TabStop = true;
            this.noMeasureRadio.Text = "No Measure";
            this.noMeasureRadio.UseVisualStyleBackColor = true;
            this.noMeasureRadio.MouseClick += new System.Windows.Forms.MouseEventHandler(this.catchRadioSelection);
            // 
            // measureBox
            // 
            this.measureBox.Controls.Add(this.upperLeftRadio);
            this.measureBox.Controls.Add(this.noMeasureRadio);
            this.measureBox.Controls.Add(this.downLeftRadio);
            this.measureBox.Controls.Add(this.upperRightRadio);
            this.measureBox.Controls.Add(this.downRightRadio);
            this.measureBox.Location = new System.Drawing.Point(15, 316);
            this.measureBox.Name = "measureBox";
            this.measureBox.Size = new System.Drawing.Size(199, 86);
            this.measureBox.TabIndex = 7;
            this.measureBox.TabStop = false;
            this.measureBox.Text = "Current measuring";
            // 
            // panelCalibration
            // 
            this.panelCalibration.Location = new System.Drawing.Point(15, 12);
            this.panelCalibration.Name = "panelCalibration";
            this.panelCalibration.Size = new System.Drawing.Size(360, 300);
            this.panelCalibration.TabIndex = 0;
            // 
            // CalibrationScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(386, 414);
            this.Controls.Add(this.measureBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.panelCalibration);
            this.Name = "CalibrationScreen";
            this.Text = "CalibrationScreen";
            this.measureBox.ResumeLayout(false);
            this.measureBox.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
