namespace TundraUpdate
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.lblUpdate = new System.Windows.Forms.Label();
            this.lblAppName = new System.Windows.Forms.Label();
            this.lblProcessFin = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.prgBar = new System.Windows.Forms.ProgressBar();
            this.lblApplying = new System.Windows.Forms.Label();
            this.tmrMain = new System.Windows.Forms.Timer();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.tmrUpdate = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // lblUpdate
            // 
            this.lblUpdate.Location = new System.Drawing.Point(10, 10);
            this.lblUpdate.Name = "lblUpdate";
            this.lblUpdate.Size = new System.Drawing.Size(225, 49);
            this.lblUpdate.Text = "An application update is currently underway.  The application will start once the upgrade is completed.";
            // 
            // lblAppName
            // 
            this.lblAppName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblAppName.Location = new System.Drawing.Point(88, 0);
            this.lblAppName.Name = "lblAppName";
            this.lblAppName.Size = new System.Drawing.Size(149, 20);
            this.lblAppName.Text = "Tundra";
            this.lblAppName.Visible = false;
            // 
            // lblProcessFin
            // 
            this.lblProcessFin.Location = new System.Drawing.Point(10, 60);
            this.lblProcessFin.Name = "lblProcessFin";
            this.lblProcessFin.Size = new System.Drawing.Size(225, 30);
            this.lblProcessFin.Text = "DO NOT REMOVE BATTERY or TURN OFF THE SCANNER";
            // 
            // lblCopyright
            // 
            this.lblCopyright.Location = new System.Drawing.Point(3, 274);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(234, 20);
            this.lblCopyright.Text = "Copyright © 2011 DALSALOR Inc";
            this.lblCopyright.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // prgBar
            // 
            this.prgBar.Location = new System.Drawing.Point(16, 246);
            this.prgBar.Name = "prgBar";
            this.prgBar.Size = new System.Drawing.Size(210, 20);
            // 
            // lblApplying
            // 
            this.lblApplying.Location = new System.Drawing.Point(16, 216);
            this.lblApplying.Name = "lblApplying";
            this.lblApplying.Size = new System.Drawing.Size(210, 27);
            this.lblApplying.Text = "Applying Updates...";
            // 
            // tmrMain
            // 
            this.tmrMain.Interval = 1000;
            this.tmrMain.Tick += new System.EventHandler(this.tmrMain_Tick);
            // 
            // pictureBox
            // 
            this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
            this.pictureBox.Location = new System.Drawing.Point(0, 95);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(240, 118);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // tmrUpdate
            // 
            this.tmrUpdate.Interval = 1000;
            this.tmrUpdate.Tick += new System.EventHandler(this.tmrUpdate_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.ControlBox = false;
            this.Controls.Add(this.lblUpdate);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.lblApplying);
            this.Controls.Add(this.prgBar);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblProcessFin);
            this.Controls.Add(this.lblAppName);
            this.Name = "frmMain";
            this.Text = "DALSALOR Tundra";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblUpdate;
        private System.Windows.Forms.Label lblAppName;
        private System.Windows.Forms.Label lblProcessFin;
        private System.Windows.Forms.Label lblCopyright;
        private System.Windows.Forms.ProgressBar prgBar;
        private System.Windows.Forms.Label lblApplying;
        private System.Windows.Forms.Timer tmrMain;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Timer tmrUpdate;
    }
}
