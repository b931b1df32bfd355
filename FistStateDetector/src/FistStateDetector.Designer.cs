namespace FistStateDetector
{
    partial class FistStateDetector
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.LU1 = new System.Windows.Forms.Label();
            this.U1 = new System.Windows.Forms.TextBox();
            this.U2 = new System.Windows.Forms.TextBox();
            this.U3 = new System.Windows.Forms.TextBox();
            this.U4 = new System.Windows.Forms.TextBox();
            this.U5 = new System.Windows.Forms.TextBox();
            this.display = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.LD1 = new System.Windows.Forms.Label();
            this.LU2 = new System.Windows.Forms.Label();
            this.LU3 = new System.Windows.Forms.Label();
            this.LU4 = new System.Windows.Forms.Label();
            this.LU5 = new System.Windows.Forms.Label();
            this.LD2 = new System.Windows.Forms.Label();
            this.LD3 = new System.Windows.Forms.Label();
            this.LD4 = new System.Windows.Forms.Label();
            this.LD5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LU1
            // 
            this.LU1.BackColor = System.Drawing.SystemColors.Desktop;
            this.LU1.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.LU1.Location = new System.Drawing.Point(19, 24);
            this.LU1.Name = "LU1";
            this.LU1.Size = new System.Drawing.Size(52, 13);
            this.LU1.TabIndex = 0;
            this.LU1.Text = "OPEN";
            this.LU1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // U1
            // 
            this.U1.Location = new System.Drawing.Point(15, 54);
            this.U1.Name = "U1";
            this.U1.Size = new System.Drawing.Size(56, 20);
            this.U1.TabIndex = 1;
            this.U1.TextChanged += new System.EventHandler(this.setHandDefinitionValue);
            // 
            // U2
            // 
            this.U2.Location = new System.Drawing.Point(99, 54);
            this.U2.Name = "U2";
            this.U2.Size = new System.Drawing.Size(56, 20);
            this.U2.TabIndex = 6;
            this.U2.TextChanged += new System.EventHandler(this.setHandDefinitionValue);
            // 
            // U3
            // 
            this.U3.Location = new System.Drawing.Point(183, 54);
            this.U3.Name = "U3";
            this.U3.Size = new System.Drawing.Size(56, 20);
            this.U3.TabIndex = 11;
            this.U3.TextChanged += new System.EventHandler(this.setHandDefinitionValue);
            // 
            // U4
            // 
            this.U4.Location = new System.Drawing.Point(262, 54);
            this.U4.Name = "U4";
            this.U4.Size = new System.Drawing.Size(56, 20);
            this.U4.TabIndex = 16;
            this.U4.TextChanged += new System.EventHandler(this.setHandDefinitionValue);
            // 
            // U5
            // 
            this.U5.Location = new System.Drawing.Point(340, 54);
            this.U5.Name = "U5";
            this.U5.Size = new System.Drawing.Size(56, 20);
            this.U5.TabIndex = 21;
            this.U5.TextChanged += new System.EventHandler(this.setHandDefinitionValue);
            // 
            // display
            // 
            this.display.AutoSize = true;
            this.display.Font = new System.Drawing.Font("Microsoft Sans Serif", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.display.Location = new System.Drawing.Point(198, 133);
            this.display.Name = "display";
            this.display.Size = new System.Drawing.Size(198, 39);
            this.display.TabIndex = 25;
            this.display.Text = "UNKNOWN";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 142);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 26;
            this.button1.Text = "Save data";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.saveData);
            // 
            // LD1
            // 
            this.LD1.BackColor = System.Drawing.SystemColors.Desktop;
            this.LD1.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.LD1.Location = new System.Drawing.Point(19, 96);
            this.LD1.Name = "LD1";
            this.LD1.Size = new System.Drawing.Size(52, 13);
            this.LD1.TabIndex = 27;
            this.LD1.Text = "CLOSED";
            this.LD1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LU2
            // 
            this.LU2.BackColor = System.Drawing.SystemColors.Desktop;
            this.LU2.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.LU2.Location = new System.Drawing.Point(103, 24);
            this.LU2.Name = "LU2";
            this.LU2.Size = new System.Drawing.Size(52, 13);
            this.LU2.TabIndex = 28;
            this.LU2.Text = "OPEN";
            this.LU2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LU3
            // 
            this.LU3.BackColor = System.Drawing.SystemColors.Desktop;
            this.LU3.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.LU3.Location = new System.Drawing.Point(187, 24);
            this.LU3.Name = "LU3";
            this.LU3.Size = new System.Drawing.Size(52, 13);
            this.LU3.TabIndex = 29;
            this.LU3.Text = "OPEN";
            this.LU3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LU4
            // 
            this.LU4.BackColor = System.Drawing.SystemColors.Desktop;
            this.LU4.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.LU4.Location = new System.Drawing.Point(266, 24);
            this.LU4.Name = "LU4";
            this.LU4.Size = new System.Drawing.Size(52, 13);
            this.LU4.TabIndex = 30;
            this.LU4.Text = "OPEN";
            this.LU4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LU5
            // 
            this.LU5.BackColor = System.Drawing.SystemColors.Desktop;
            this.LU5.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.LU5.Location = new System.Drawing.Point(344, 24);
            this.LU5.Name = "LU5";
            this.LU5.Size = new System.Drawing.Size(52, 13);
            this.LU5.TabIndex = 31;
            this.LU5.Text = "OPEN";
            this.LU5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LD2
            // 
            this.LD2.BackColor = System.Drawing.SystemColors.Desktop;
            this.LD2.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.LD2.Location = new System.Drawing.Point(103, 96);
            this.LD2.Name = "LD2";
            this.LD2.Size = new System.Drawing.Size(52, 13);
            this.LD2.TabIndex = 32;
            this.LD2.Text = "CLOSED";
            this.LD2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LD3
            // 
            this.LD3.BackColor = System.Drawing.SystemColors.Desktop;
            this.LD3.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.LD3.Location = new System.Drawing.Point(187, 96);
            this.LD3.Name = "LD3";
            this.LD3.Size = new System.Drawing.Size(52, 13);
            this.LD3.TabIndex = 33;
            this.LD3.Text = "CLOSED";
            this.LD3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LD4
            // 
            this.LD4.BackColor = System.Drawing.SystemColors.Desktop;
            this.LD4.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.LD4.Location = new System.Drawing.Point(266, 96);
            this.LD4.Name = "LD4";
            this.LD4.Size = new System.Drawing.Size(52, 13);
            this.LD4.TabIndex = 34;
            this.LD4.Text = "CLOSED";
            this.LD4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LD5
            // 
            this.LD5.BackColor = System.Drawing.SystemColors.Desktop;
            this.LD5.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.LD5.Location = new System.Drawing.Point(344, 96);
            this.LD5.Name = "LD5";
            this.LD5.Size = new System.Drawing.Size(52, 13);
            this.LD5.TabIndex = 35;
            this.LD5.Text = "CLOSED";
            this.LD5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FistStateDetector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(430, 189);
            this.Controls.Add(this.LD5);
            this.Controls.Add(this.LD4);
            this.Controls.Add(this.LD3);
            this.Controls.Add(this.LD2);
            this.Controls.Add(this.LU5);
            this.Controls.Add(this.LU4);
            this.Controls.Add(this.LU3);
            this.Controls.Add(this.LU2);
            this.Controls.Add(this.LD1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.display);
            this.Controls.Add(this.U5);
            this.Controls.Add(this.U4);
            this.Controls.Add(this.U3);
            this.Controls.Add(this.U2);
            this.Controls.Add(this.U1);
            this.Controls.Add(this.LU1);
            this.Name = "Form1";
            this.Text = "Fist State Detector";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.closeForm);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LU1;
        private System.Windows.Forms.TextBox U1;
        private System.Windows.Forms.TextBox U2;
        private System.Windows.Forms.TextBox U3;
        private System.Windows.Forms.TextBox U4;
        private System.Windows.Forms.TextBox U5;
        private System.Windows.Forms.Label display;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label LD1;
        private System.Windows.Forms.Label LU2;
        private System.Windows.Forms.Label LU3;
        private System.Windows.Forms.Label LU4;
        private System.Windows.Forms.Label LU5;
        private System.Windows.Forms.Label LD2;
        private System.Windows.Forms.Label LD3;
        private System.Windows.Forms.Label LD4;
        private System.Windows.Forms.Label LD5;
    }
}
