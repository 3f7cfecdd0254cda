namespace Tundra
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
            this.lblMenu = new System.Windows.Forms.Label();
            this.btnOnRoad = new System.Windows.Forms.Button();
            this.btnCommunication = new System.Windows.Forms.Button();
            this.btnCustomer = new System.Windows.Forms.Button();
            this.btnBuildingScan = new System.Windows.Forms.Button();
            this.btnConfiguration = new System.Windows.Forms.Button();
            this.btnUtilities = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.tmrMain = new System.Windows.Forms.Timer();
            this.lblUpdateAvailable = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblMenu
            // 
            this.lblMenu.Location = new System.Drawing.Point(8, 6);
            this.lblMenu.Name = "lblMenu";
            this.lblMenu.Size = new System.Drawing.Size(144, 20);
            this.lblMenu.Text = "MAIN MENU";
            // 
            // btnOnRoad
            // 
            this.btnOnRoad.Location = new System.Drawing.Point(34, 27);
            this.btnOnRoad.Name = "btnOnRoad";
            this.btnOnRoad.Size = new System.Drawing.Size(172, 22);
            this.btnOnRoad.TabIndex = 1;
            this.btnOnRoad.Text = "ON ROAD";
            this.btnOnRoad.Click += new System.EventHandler(this.btnOnRoad_Click);
            // 
            // btnCommunication
            // 
            this.btnCommunication.Location = new System.Drawing.Point(34, 61);
            this.btnCommunication.Name = "btnCommunication";
            this.btnCommunication.Size = new System.Drawing.Size(172, 22);
            this.btnCommunication.TabIndex = 3;
            this.btnCommunication.Text = "COMMUNICATION";
            this.btnCommunication.Click += new System.EventHandler(this.btnCommunication_Click);
            // 
            // btnCustomer
            // 
            this.btnCustomer.Location = new System.Drawing.Point(34, 95);
            this.btnCustomer.Name = "btnCustomer";
            this.btnCustomer.Size = new System.Drawing.Size(172, 22);
            this.btnCustomer.TabIndex = 4;
            this.btnCustomer.Text = "CUSTOMER";
            this.btnCustomer.Click += new System.EventHandler(this.btnCustomer_Click);
            // 
            // btnBuildingScan
            // 
            this.btnBuildingScan.Location = new System.Drawing.Point(34, 129);
            this.btnBuildingScan.Name = "btnBuildingScan";
            this.btnBuildingScan.Size = new System.Drawing.Size(172, 22);
            this.btnBuildingScan.TabIndex = 5;
            this.btnBuildingScan.Text = "BUILDING SCAN";
            this.btnBuildingScan.Click += new System.EventHandler(this.btnBuildingScan_Click);
            // 
            // btnConfiguration
            // 
            this.btnConfiguration.Location = new System.Drawing.Point(34, 163);
            this.btnConfiguration.Name = "btnConfiguration";
            this.btnConfiguration.Size = new System.Drawing.Size(172, 22);
            this.btnConfiguration.TabIndex = 6;
            this.btnConfiguration.Text = "CONFIGURATION";
            this.btnConfiguration.Click += new System.EventHandler(this.btnConfiguration_Click);
            // 
            // btnUtilities
            // 
            this.btnUtilities.Location = new System.Drawing.Point(65, 267);
            this.btnUtilities.Name = "btnUtilities";
            this.btnUtilities.Size = new System.Drawing.Size(172, 24);
            this.btnUtilities.TabIndex = 7;
            this.btnUtilities.Text = "UTILITIES";
            this.btnUtilities.Visible = false;
            this.btnUtilities.Click += new System.EventHandler(this.btnUtilities_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(34, 197);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(172, 22);
            this.btnPrint.TabIndex = 9;
            this.btnPrint.Text = "PRINT";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(34, 231);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(172, 22);
            this.btnExit.TabIndex = 8;
            this.btnExit.Text = "EXIT";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // tmrMain
            // 
            this.tmrMain.Enabled = true;
            this.tmrMain.Interval = 60000;
            this.tmrMain.Tick += new System.EventHandler(this.tmrMain_Tick);
            // 
            // lblUpdateAvailable
            // 
            this.lblUpdateAvailable.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblUpdateAvailable.ForeColor = System.Drawing.Color.Red;
            this.lblUpdateAvailable.Location = new System.Drawing.Point(16, 256);
            this.lblUpdateAvailable.Multiline = true;
            this.lblUpdateAvailable.Name = "lblUpdateAvailable";
            this.lblUpdateAvailable.Size = new System.Drawing.Size(210, 38);
            this.lblUpdateAvailable.TabIndex = 10;
            this.lblUpdateAvailable.TabStop = false;
            this.lblUpdateAvailable.Visible = false;
            this.lblUpdateAvailable.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lblUpdateAvailable_KeyPress);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.ControlBox = false;
            this.Controls.Add(this.lblUpdateAvailable);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnUtilities);
            this.Controls.Add(this.btnConfiguration);
            this.Controls.Add(this.btnBuildingScan);
            this.Controls.Add(this.btnCustomer);
            this.Controls.Add(this.btnCommunication);
            this.Controls.Add(this.btnOnRoad);
            this.Controls.Add(this.lblMenu);
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.Text = "UPS TPD";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Closed += new System.EventHandler(this.frmMain_Closed);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblMenu;
        private System.Windows.Forms.Button btnOnRoad;
        private System.Windows.Forms.Button btnCustomer;
        private System.Windows.Forms.Button btnBuildingScan;
        private System.Windows.Forms.Button btnConfiguration;
        private System.Windows.Forms.Button btnUtilities;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnCommunication;
        private System.Windows.Forms.Timer tmrMain;
        private System.Windows.Forms.TextBox lblUpdateAvailable;
         
    }
}
