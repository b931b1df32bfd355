/*
 * Windows Forms front end that starts and stops recognition on the shared SpeechRecognition object
 * and picks command-and-control or dictation mode before each start.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SapiTest
{
	public class MainForm : System.Windows.Forms.Form
	{
		public System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button bStart;
		private System.Windows.Forms.Button bStop;
		private System.Windows.Forms.RadioButton rbCC;
		private System.Windows.Forms.RadioButton rbDictation;
		SpeechRecognition sr;
		private System.ComponentModel.Container components = null;

		public MainForm()
		{
			InitializeComponent();

			bStart.Enabled = true;
			bStop.Enabled = false;

			// Main must build SrObj before this form, and this line must precede the next, whose
			// CheckedChanged handler writes through sr.
			sr = SpeechRecognition.SrObj;
			rbCC.Checked = true;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.bStart = new System.Windows.Forms.Button();
			this.bStop = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.rbCC = new System.Windows.Forms.RadioButton();
			this.rbDictation = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// bStart
			// 
			this.bStart.Location = new System.Drawing.Point(8, 200);
			this.bStart.Name = "bStart";
			this.bStart.Size = new System.Drawing.Size(144, 40);
			this.bStart.TabIndex = 0;
			this.bStart.Text = "Recognition Start";
			this.bStart.Click += new EventHandler(this.bStart_Click);
			// 
			// bStop
			// 
			this.bStop.Location = new System.Drawing.Point(216, 200);
			this.bStop.Name = "bStop";
			this.bStop.Size = new System.Drawing.Size(144, 40);
			this.bStop.TabIndex = 1;
			this.bStop.Text = "Recognition Stop";
			this.bStop.Click += new EventHandler(this.bStop_Click);
			// 
			// textBox1
			// 
			this.textBox1.AutoSize = false;
			this.textBox1.Location = new System.Drawing.Point(8, 8);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(352, 136);
			this.textBox1.TabIndex = 2;
			this.textBox1.Text = "";
			// 
			// rbCC
			// 
			this.rbCC.Location = new System.Drawing.Point(16, 160);
			this.rbCC.Name = "rbCC";
			this.rbCC.Size = new System.Drawing.Size(144, 24);
			this.rbCC.TabIndex = 3;
			this.rbCC.Text = "Command and Control";
			this.rbCC.CheckedChanged += new System.EventHandler(this.rbCC_CheckedChanged);
			// 
			// rbDictation
			// 
			this.rbDictation.Location = new System.Drawing.Point(160, 160);
			this.rbDictation.Name = "rbDictation";
			this.rbDictation.TabIndex = 4;
			this.rbDictation.Text = "Dictation";
			this.rbDictation.CheckedChanged += new System.EventHandler(this.rbDictation_CheckedChanged);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(368, 262);
			this.Controls.Add(this.rbDictation);
			this.Controls.Add(this.rbCC);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.bStop);
			this.Controls.Add(this.bStart);
			this.Name = "MainForm";
			this.Text = "Form1";
			this.ResumeLayout(false);

		}

		private void bStart_Click(object sender, System.EventArgs e)
		{
			sr.enableSR();

			// Stop stays disabled until a start, so disableSR only runs after enableSR has created
			// the context.
			bStop.Enabled = true;
			bStart.Enabled = false;
		}

		private void bStop_Click(object sender, System.EventArgs e)
		{
			sr.disableSR();

			bStop.Enabled = false;
			bStart.Enabled = true;
		}

		private void rbCC_CheckedChanged(object sender, System.EventArgs e)
		{
			// enableSR reads the mode only when it runs, so a change while running takes effect on
			// the next start.
			if (rbCC.Checked) sr.dictMode = false;
		}

		private void rbDictation_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbDictation.Checked) sr.dictMode = true;
		}
	}
}
