/*
 * Shows a borderless 640 by 480 page that asks for one number and hands it back by parsing on
 * request. The caller calls Setup to fill the logo, titles, prompt, units and starting text, then
 * ShowDialog. The OK and Cancel buttons, Enter and Escape only set DialogResult, which closes a
 * modal form and becomes ShowDialog's result. After it closes, GetReturn parses whatever text the
 * user left.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelbeDex
{
    /// <summary>
    /// A modal page asking for one number. Setup fills it, ShowDialog shows it, and GetReturn
    /// gives the number entered. OK (or Enter) closes with DialogResult.OK, Cancel (or Escape)
    /// with DialogResult.Cancel.
    /// </summary>
    public class Dialog_EnterValue : Form
    {
        private System.ComponentModel.IContainer components = null;

        private RalsaRo.GenericModbusDevice _device;

        public Dialog_EnterValue()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the page and puts value, written with format (for example "{0:F4}"), in the
        /// text box.
        /// </summary>
        public void Setup(Image logo, string title1, string title2, string prompt, string units, string format, float min, float max, float value, RalsaRo.GenericModbusDevice device)
        {
            PageLogo.Image = logo;
            PageLabel1.Text = title1;
            PageLabel2.Text = title2;
            PromptLabel.Text = prompt;
            UnitsLabel.Text = units;
            // String.Format throws FormatException on a malformed format string. For example,
            // "{0:F4}" with 12.5 gives "12.5000" in a culture whose decimal separator is a dot.
            ValueText.Text = String.Format(format, value);

            _device = device;
        }

        /// <summary>
        /// The number in the text box, or null when the text is not a number.
        /// </summary>
        public float? GetReturn()
        {
            float value;

            // TryParse uses the current culture, so "12,5" reads as 12.5 where the comma is the
            // decimal separator. Empty or non-numeric text gives null, not zero.
            if (!float.TryParse(ValueText.Text, out value))
                return null;

            return value;
        }

        /// <summary>
        /// Enter and Escape close the dialog as OK and Cancel do, even from the text box.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // keyData carries modifier flags, so Shift+Enter or Ctrl+Escape match neither test and
            // go to the base handling. Returning true marks the key as handled.
            if (keyData == Keys.Enter)
            {
                this.DialogResult = DialogResult.OK;
                return true;
            }
            if (keyData == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Leaves it to the caller to check the text with GetReturn, since OK closes the dialog
        /// even when the text is not a number.
        /// </summary>
        private void OKButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void ExitButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.PageLogo = new System.Windows.Forms.PictureBox();
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.PageLabel2 = new System.Windows.Forms.Label();
            this.PromptLabel = new System.Windows.Forms.Label();
            this.ValueText = new System.Windows.Forms.TextBox();
            this.ValueWindow = new BorderWindow();
            this.UnitsLabel = new System.Windows.Forms.Label();
            this.OKButton = new BitmapButton();
            this.ExitButton = new BitmapButton();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
            this.SuspendLayout();
            //
            // PageLogo
            //
            this.PageLogo.Location = new System.Drawing.Point(10, 10);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 10;
            this.PageLogo.TabStop = false;
            //
            // PageLabel1
            //
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(53, 24);
            this.PageLabel1.TabIndex = 11;
            this.PageLabel1.Text = "Title";
            //
            // PageLabel2
            //
            this.PageLabel2.AutoSize = true;
            this.PageLabel2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel2.ForeColor = System.Drawing.Color.White;
            this.PageLabel2.Location = new System.Drawing.Point(110, 34);
            this.PageLabel2.Name = "PageLabel2";
            this.PageLabel2.Size = new System.Drawing.Size(53, 24);
            this.PageLabel2.TabIndex = 12;
            this.PageLabel2.Text = "Title";
            //
            // PromptLabel
            //
            this.PromptLabel.AutoSize = true;
            this.PromptLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PromptLabel.ForeColor = System.Drawing.Color.White;
            this.PromptLabel.Location = new System.Drawing.Point(26, 150);
            this.PromptLabel.Name = "PromptLabel";
            this.PromptLabel.Size = new System.Drawing.Size(415, 37);
            this.PromptLabel.TabIndex = 13;
            this.PromptLabel.Text = "Enter value:";
            //
            // ValueText
            //
            this.ValueText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ValueText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ValueText.Location = new System.Drawing.Point(220, 230);
            this.ValueText.Name = "ValueText";
            this.ValueText.Size = new System.Drawing.Size(200, 37);
            this.ValueText.TabIndex = 0;
            this.ValueText.Text = "0";
            this.ValueText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            //
            // ValueWindow
            //
            this.ValueWindow.BackColor = System.Drawing.Color.Transparent;
            this.ValueWindow.BottomLeft = false;
            this.ValueWindow.BottomRight = true;
            this.ValueWindow.ForeColor = System.Drawing.Color.White;
            this.ValueWindow.Location = new System.Drawing.Point(220, 220);
            this.ValueWindow.Name = "ValueWindow";
            this.ValueWindow.Radius = ((uint)(10u));
            this.ValueWindow.Size = new System.Drawing.Size(206, 50);
            this.ValueWindow.TabIndex = 14;
            this.ValueWindow.TopLeft = true;
            this.ValueWindow.TopRight = false;
            //
            // UnitsLabel
            //
            this.UnitsLabel.AutoSize = true;
            this.UnitsLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsLabel.ForeColor = System.Drawing.Color.White;
            this.UnitsLabel.Location = new System.Drawing.Point(437, 230);
            this.UnitsLabel.Name = "UnitsLabel";
            this.UnitsLabel.Size = new System.Drawing.Size(53, 37);
            this.UnitsLabel.TabIndex = 15;
            this.UnitsLabel.Text = "mA";
            //
            // OKButton
            //
            this.OKButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b_apply_g;
            this.OKButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
            this.OKButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
            this.OKButton.Location = new System.Drawing.Point(552, 400);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(76, 76);
            this.OKButton.TabIndex = 1;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            //
            // ExitButton
            //
            this.ExitButton.Image_ButtonDisabled = null;
            this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
            this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
            this.ExitButton.Location = new System.Drawing.Point(462, 400);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(76, 76);
            this.ExitButton.TabIndex = 2;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            //
            // Dialog_EnterValue
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.UnitsLabel);
            this.Controls.Add(this.ValueText);
            this.Controls.Add(this.PromptLabel);
            this.Controls.Add(this.PageLabel2);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.PageLogo);
            this.Controls.Add(this.ValueWindow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Dialog_EnterValue";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Enter Value";
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.PictureBox PageLogo;
        private System.Windows.Forms.Label PageLabel1;
        private System.Windows.Forms.Label PageLabel2;
        private System.Windows.Forms.Label PromptLabel;
        private System.Windows.Forms.TextBox ValueText;
        private BorderWindow ValueWindow;
        private System.Windows.Forms.Label UnitsLabel;
        private BitmapButton OKButton;
        private BitmapButton ExitButton;
    }
}
