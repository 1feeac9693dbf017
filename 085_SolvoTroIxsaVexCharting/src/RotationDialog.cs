/*
 * A modal form that changes the X, Y and Z angles of a Rotation object in place, one axis at a
 * time, by an integer step typed into a text box. Each arrow button reads the step, then adds or
 * subtracts it, jumping to the other end of the 0–360 range when the angle is already at or past
 * an end. The angles present when the form is built are kept so the Reset button can put them
 * back. The caller sees every change through the shared Rotation object.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SolvoTro.IxsaVex.Charting
{
	public class RotationDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button XDown;
		private System.Windows.Forms.Button XUp;
		private System.Windows.Forms.Button YUp;
		private System.Windows.Forms.Button YDown;
		private System.Windows.Forms.Button ZUp;
		private System.Windows.Forms.Button ZDown;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox IncValue;
		private System.Windows.Forms.Button Reset;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The object being edited; every click writes straight to it.
		/// </summary>
		private Rotation rotation = null;

		/// <summary>
		/// Angles captured in the constructor, before any click, and restored by Reset_Click.
		/// </summary>
		private float XReset = 0;
		private float YReset = 0;
		private float ZReset = 0;
		public RotationDialog(Rotation prop)
		{
			rotation = prop;
			
			XReset = prop.XAxisRotation;
			YReset = prop.YAxisRotation;
			ZReset = prop.ZAxisRotation;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.XDown = new System.Windows.Forms.Button();
			this.XUp = new System.Windows.Forms.Button();
			this.YUp = new System.Windows.Forms.Button();
			this.YDown = new System.Windows.Forms.Button();
			this.ZUp = new System.Windows.Forms.Button();
			this.ZDown = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.IncValue = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.Reset = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// XDown
			// 
			this.XDown.Location = new System.Drawing.Point(144, 16);
			this.XDown.Name = "XDown";
			this.XDown.Size = new System.Drawing.Size(32, 23);
			this.XDown.TabIndex = 0;
			this.XDown.Text = "<";
			this.XDown.Click += new System.EventHandler(this.XDownClick);
			// 
			// XUp
			// 
			this.XUp.Location = new System.Drawing.Point(184, 16);
			this.XUp.Name = "XUp";
			this.XUp.Size = new System.Drawing.Size(32, 23);
			this.XUp.TabIndex = 1;
			this.XUp.Text = ">";
			this.XUp.Click += new System.EventHandler(this.XUpClick);
			// 
			// YUp
			// 
			this.YUp.Location = new System.Drawing.Point(184, 56);
			this.YUp.Name = "YUp";
			this.YUp.Size = new System.Drawing.Size(32, 23);
			this.YUp.TabIndex = 3;
			this.YUp.Text = ">";
			this.YUp.Click += new System.EventHandler(this.YUpClick);
			// 
			// YDown
			// 
			this.YDown.Location = new System.Drawing.Point(144, 56);
			this.YDown.Name = "YDown";
			this.YDown.Size = new System.Drawing.Size(32, 23);
			this.YDown.TabIndex = 2;
			this.YDown.Text = "<";
			this.YDown.Click += new System.EventHandler(this.YDownClick);
			// 
			// ZUp
			// 
			this.ZUp.Location = new System.Drawing.Point(184, 96);
			this.ZUp.Name = "ZUp";
			this.ZUp.Size = new System.Drawing.Size(32, 23);
			this.ZUp.TabIndex = 5;
			this.ZUp.Text = ">";
			this.ZUp.Click += new System.EventHandler(this.ZUpClick);
			// 
			// ZDown
			// 
			this.ZDown.Location = new System.Drawing.Point(144, 96);
			this.ZDown.Name = "ZDown";
			this.ZDown.Size = new System.Drawing.Size(32, 23);
			this.ZDown.TabIndex = 4;
			this.ZDown.Text = "<";
			this.ZDown.Click += new System.EventHandler(this.ZDownClick);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(64, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 6;
			this.label1.Text = "X Rotation";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(64, 96);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 16);
			this.label2.TabIndex = 7;
			this.label2.Text = "Z Rotation";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(64, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 16);
			this.label3.TabIndex = 8;
			this.label3.Text = "Y Rotation";
			// 
			// IncValue
			// 
			this.IncValue.Location = new System.Drawing.Point(144, 160);
			this.IncValue.Name = "IncValue";
			this.IncValue.Size = new System.Drawing.Size(40, 20);
			this.IncValue.TabIndex = 9;
			this.IncValue.Text = "1";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(64, 160);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 16);
			this.label4.TabIndex = 10;
			this.label4.Text = "Increment";
			// 
			// Reset
			// 
			this.Reset.Location = new System.Drawing.Point(184, 216);
			this.Reset.Name = "Reset";
			this.Reset.TabIndex = 11;
			this.Reset.Text = "Reset";
			this.Reset.Click += new System.EventHandler(this.Reset_Click);
			// 
			// RotationDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.Reset,
                                                                          this.label4,
                                                                          this.IncValue,
                                                                          this.label3,
                                                                          this.label2,
                                                                          this.label1,
                                                                          this.ZUp,
                                                                          this.ZDown,
                                                                          this.YUp,
                                                                          this.YDown,
                                                                          this.XUp,
                                                                          this.XDown});
			this.Name = "RotationDialog";
			this.Text = "3D Rotational Properties";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Parses the step on each click, so edits to the box apply on the next press. An angle
		/// above zero is lowered by the step. At zero or below it jumps to 360 without subtracting,
		/// so 0 becomes 360, then 360 with step 1 becomes 359.
		/// </summary>
		private void XDownClick(object sender, System.EventArgs e)
		{
			int incVal = Convert.ToInt32(IncValue.Text);
			if (rotation.XAxisRotation > 0)
			{
				rotation.XAxisRotation = rotation.XAxisRotation-incVal;
			}
			else
				rotation.XAxisRotation = 360;
		}

		/// <summary>
		/// Mirror of XDownClick: below 360 the step is added, so 359 with step 1 gives 360, and the
		/// next click sets it to 0.
		/// </summary>
		private void XUpClick(object sender, System.EventArgs e)
		{
			int incVal = Convert.ToInt32(IncValue.Text);
			if (rotation.XAxisRotation < 360)
			{
				rotation.XAxisRotation = rotation.XAxisRotation+incVal;
			}
			else
				rotation.XAxisRotation = 0;
		}

		/// <summary>
		/// Same rule as XDownClick, applied to the Y angle.
		/// </summary>
		private void YDownClick(object sender, System.EventArgs e)
		{
			int incVal = Convert.ToInt32(IncValue.Text);
			if (rotation.YAxisRotation > 0)
			{
				rotation.YAxisRotation = rotation.YAxisRotation-incVal;
			}
			else
				rotation.YAxisRotation = 360;
		}

		/// <summary>
		/// Same rule as XUpClick, applied to the Y angle.
		/// </summary>
		private void YUpClick(object sender, System.EventArgs e)
		{
			int incVal = Convert.ToInt32(IncValue.Text);
			if (rotation.YAxisRotation < 360)
			{
				rotation.YAxisRotation = rotation.YAxisRotation+incVal;
			}
			else
				rotation.YAxisRotation = 0;
		}

		/// <summary>
		/// Same rule as XDownClick, applied to the Z angle.
		/// </summary>
		private void ZDownClick(object sender, System.EventArgs e)
		{
			int incVal = Convert.ToInt32(IncValue.Text);
			if (rotation.ZAxisRotation > 0)
			{
				rotation.ZAxisRotation = rotation.ZAxisRotation-incVal;
			}
			else
				rotation.ZAxisRotation = 360;
		}
		/// <summary>
		/// Same rule as XUpClick, applied to the Z angle.
		/// </summary>
		private void ZUpClick(object sender, System.EventArgs e)
		{
			int incVal = Convert.ToInt32(IncValue.Text);
			if (rotation.ZAxisRotation < 360)
			{
				rotation.ZAxisRotation = rotation.ZAxisRotation+incVal;
			}
			else
				rotation.ZAxisRotation = 0;
		}

		/// <summary>
		/// Restores all three angles to the values captured when the dialog was built, however many
		/// clicks came before.
		/// </summary>
		private void Reset_Click(object sender, System.EventArgs e)
		{
			rotation.XAxisRotation = XReset;
			rotation.YAxisRotation = YReset;
			rotation.ZAxisRotation = ZReset;
		}
	}
}
