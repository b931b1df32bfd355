/*
 * Modal options dialog whose public controls MainScreen reads directly: the marker count from
 * markersNumber, and the grid rows and columns from the rowValue and colValue text boxes, which
 * both start at "2".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuataDorCapture
{
    public class OptionsScreen : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ComboBox markersNumber;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button okButton;
        public System.Windows.Forms.TextBox rowValue;
        public System.Windows.Forms.TextBox colValue;
        private Label label2;
        private Label label3;

        public OptionsScreen()
            : base()
        {
            this.InitializeComponent();
            // Index 0 selects "1", so one marker is searched for until the user changes it.
            this.markersNumber.SelectedIndex = 0;
        }

        private void okClicked(object sender, EventArgs e)
        {
            // Closing a form shown with ShowDialog only hides it, so the same instance keeps the
            // entered values.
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
            this.markersNumber = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.rowValue = new System.Windows.Forms.TextBox();
            this.colValue = new System.Windows.Forms.TextBox();
            this.label2 = new Label();
            this.label3 = new Label();
            this.SuspendLayout();
            // 
            // markersNumber
            // 
            this.markersNumber.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12"});
            this.markersNumber.Location = new System.Drawing.Point(143, 18);
            this.markersNumber.Name = "markersNumber";
            this.markersNumber.Size = new System.Drawing.Size(100, 21);
            this.markersNumber.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 17);
            this.label1.TabIndex = 5;
            this.label1.Text = "Number of markers:";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(15, 118);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okClicked);
            //
            //rowValue
            //
           
            this.rowValue.Location = new Point(143, 52);
            this.rowValue.Name = "rowValue";
            this.rowValue.Size = new Size(100, 20);
            this.rowValue.TabIndex = 7;
            this.rowValue.Text = "2";
            //
            // colValue
            //
            this.colValue.Location = new Point(143, 89);
            this.colValue.Name = "colValue";
            this.colValue.Size = new Size(100, 20);
            this.colValue.TabIndex = 8;
            this.colValue.Text = "2";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 52);
            this.label2.Name = "label2";
            this.label2.Size = new Size(81, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Number of rows";
            this.label2.Click += new EventHandler(this.label2_Click);
            //
            //label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 89);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(98, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Number of columns";
            // 
            // OptionsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(257, 164);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.colValue);
            this.Controls.Add(this.rowValue);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.markersNumber);
            this.MaximizeBox = false;
            this.Name = "OptionsScreen";
            this.Text = "Options";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void label2_Click(object sender, EventArgs e)
        {

        }
    }
}
