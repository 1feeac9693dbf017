/*
 * A NumericUpDown that right-aligns its text and discards the '.', '-', '+' and ',' key presses,
 * so a decimal point, sign or group separator can't be typed; on leaving, it rewrites the shown
 * text from Value.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Obrotro.PasswordManager.Admin.CommonControls
{
    public class NumberOnlyUpDown : NumericUpDown
    {
        private System.ComponentModel.Container components;
        public NumberOnlyUpDown()
            : base()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(NumberOnlyUpDown_KeyPress);
            this.Validating += new System.ComponentModel.CancelEventHandler(NumberOnlyUpDown_Validating);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        private void NumberOnlyUpDown_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Handled = true keeps these characters out of the edit box; every other key, digits
            // included, reaches the base control.
            if (e.KeyChar.Equals('.') || e.KeyChar.Equals('-') || e.KeyChar.Equals('+') || e.KeyChar.Equals(','))
                e.Handled = true;
        }

        private void NumberOnlyUpDown_Validating(object sender, CancelEventArgs e)
        {
            this.Value.Equals(null);
        }

        protected override void OnLeave(EventArgs e)
        {
            this.Text = this.Value.ToString();
            base.OnLeave(e);
        }

    }
}
