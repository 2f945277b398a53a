using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PelbeDex
{
    partial class SensorList
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private PictureBox PageLogo;
        private Label PageLabel1;
        private ListView listView1;
        private BitmapButton ExitButton;
        private BitmapButton ApplyButton;
        private ImageList imageList1;
        private TextBox SlaveAddressText;
        private BorderWindow SlaveAddressWindow;
        private Label SlaveAddressLabel;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorList));
            this.PageLogo = new System.Windows.Forms.PictureBox();
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SlaveAddressText = new System.Windows.Forms.TextBox();
            this.SlaveAddressLabel = new System.Windows.Forms.Label();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.SlaveAddressWindow = new PelbeDex.BorderWindow();
            this.ExitButton = new PelbeDex.BitmapButton();
            this.ApplyButton = new PelbeDex.BitmapButton();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // PageLogo
            // 
            this.PageLogo.Image = global::PelbeDex.Properties.Resources.b152_search;
            this.PageLogo.Location = new System.Drawing.Point(10, 10);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 40;
            this.PageLogo.TabStop = false;
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(117, 24);
            this.PageLabel1.TabIndex = 41;
            this.PageLabel1.Text = "Sensor List";
            // 
            // listView1
            // 
            this.listView1.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            this.listView1.BackColor = System.Drawing.Color.Black;
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView1.ForeColor = System.Drawing.Color.White;
            this.listView1.Location = new System.Drawing.Point(12, 116);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(616, 255);
            this.listView1.TabIndex = 42;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "b152-pyrobus.png");
            this.imageList1.Images.SetKeyName(1, "b152-pyromini_a.png");
            this.imageList1.Images.SetKeyName(2, "b152-pyromini_a.png");
            this.imageList1.Images.SetKeyName(3, "b152-extemp.png");
            this.imageList1.Images.SetKeyName(4, "b152-pyrominibus.png");
            this.imageList1.Images.SetKeyName(5, "b152-pyrominibus.png");
            this.imageList1.Images.SetKeyName(6, "b152-nfc_reader.png");
            this.imageList1.Images.SetKeyName(7, "b152-pyrousb-compact.png");
            this.imageList1.Images.SetKeyName(8, "b152-pyrominiusb.png");
            this.imageList1.Images.SetKeyName(9, "b152-rspro.png");
            // 
            // SlaveAddressText
            // 
            this.SlaveAddressText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SlaveAddressText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SlaveAddressText.Location = new System.Drawing.Point(265, 412);
            this.SlaveAddressText.Name = "SlaveAddressText";
            this.SlaveAddressText.Size = new System.Drawing.Size(110, 37);
            this.SlaveAddressText.TabIndex = 50;
            this.SlaveAddressText.Text = "1";
            this.SlaveAddressText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // SlaveAddressLabel
            // 
            this.SlaveAddressLabel.AutoSize = true;
            this.SlaveAddressLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SlaveAddressLabel.ForeColor = System.Drawing.Color.White;
            this.SlaveAddressLabel.Location = new System.Drawing.Point(12, 412);
            this.SlaveAddressLabel.Name = "SlaveAddressLabel";
            this.SlaveAddressLabel.Size = new System.Drawing.Size(247, 37);
            this.SlaveAddressLabel.TabIndex = 51;
            this.SlaveAddressLabel.Text = "Slave Address:";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // SlaveAddressWindow
            // 
            this.SlaveAddressWindow.BackColor = System.Drawing.Color.Transparent;
            this.SlaveAddressWindow.BottomLeft = false;
            this.SlaveAddressWindow.BottomRight = true;
            this.SlaveAddressWindow.ForeColor = System.Drawing.Color.White;
            this.SlaveAddressWindow.Location = new System.Drawing.Point(265, 402);
            this.SlaveAddressWindow.Name = "SlaveAddressWindow";
            this.SlaveAddressWindow.Radius = ((uint)(10u));
            this.SlaveAddressWindow.Size = new System.Drawing.Size(116, 50);
            this.SlaveAddressWindow.TabIndex = 49;
            this.SlaveAddressWindow.TopLeft = true;
            this.SlaveAddressWindow.TopRight = false;
            // 
            // ExitButton
            // 
            this.ExitButton.Image_ButtonDisabled = null;
            this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
            this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
            this.ExitButton.Location = new System.Drawing.Point(462, 400);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(76, 76);
            this.ExitButton.TabIndex = 44;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // ApplyButton
            // 
            this.ApplyButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b_apply_g;
            this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
            this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
            this.ApplyButton.Location = new System.Drawing.Point(552, 400);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(76, 76);
            this.ApplyButton.TabIndex = 43;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // SensorList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.SlaveAddressLabel);
            this.Controls.Add(this.SlaveAddressText);
            this.Controls.Add(this.SlaveAddressWindow);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.PageLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "SensorList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "..";
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
