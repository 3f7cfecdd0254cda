namespace Tundra {
    partial class frmBulkScan {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.lblBuildingScan = new System.Windows.Forms.Label();
            this.btnDone = new System.Windows.Forms.Button();
            this.lblScanType = new System.Windows.Forms.Label();
            this.cboScanType = new System.Windows.Forms.ComboBox();
            this.dtpDate = new System.Windows.Forms.DateTimePicker();
            this.lstTracking = new System.Windows.Forms.ListBox();
            this.lblTrackingNumbers = new System.Windows.Forms.Label();
            this.btnKey = new System.Windows.Forms.Button();
            this.lblLoop = new System.Windows.Forms.Label();
            this.txtLoop = new NorleRio.MyTextBox();
            this.txtDetail = new NorleRio.MyTextBox();
            this.lblDetail = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblBuildingScan
            // 
            this.lblBuildingScan.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblBuildingScan.Location = new System.Drawing.Point(8, 8);
            this.lblBuildingScan.Name = "lblBuildingScan";
            this.lblBuildingScan.Size = new System.Drawing.Size(144, 20);
            this.lblBuildingScan.Text = "BUILDING SCAN";
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(185, 0);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(55, 20);
            this.btnDone.TabIndex = 5;
            this.btnDone.Text = "Exit";
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // lblScanType
            // 
            this.lblScanType.Location = new System.Drawing.Point(10, 32);
            this.lblScanType.Name = "lblScanType";
            this.lblScanType.Size = new System.Drawing.Size(144, 20);
            this.lblScanType.Text = "SCAN TYPE";
            // 
            // cboScanType
            // 
            this.cboScanType.Location = new System.Drawing.Point(14, 51);
            this.cboScanType.Name = "cboScanType";
            this.cboScanType.Size = new System.Drawing.Size(200, 22);
            this.cboScanType.TabIndex = 0;
            this.cboScanType.SelectedIndexChanged += new System.EventHandler(this.cboScanType_SelectedIndexChanged);
            // 
            // dtpDate
            // 
            this.dtpDate.Enabled = false;
            this.dtpDate.Location = new System.Drawing.Point(14, 83);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new System.Drawing.Size(200, 22);
            this.dtpDate.TabIndex = 1;
            this.dtpDate.ValueChanged += new System.EventHandler(this.dtpDate_ValueChanged);
            // 
            // lstTracking
            // 
            this.lstTracking.Location = new System.Drawing.Point(54, 198);
            this.lstTracking.Name = "lstTracking";
            this.lstTracking.Size = new System.Drawing.Size(160, 86);
            this.lstTracking.TabIndex = 6;
            this.lstTracking.TabStop = false;
            // 
            // lblTrackingNumbers
            // 
            this.lblTrackingNumbers.Location = new System.Drawing.Point(58, 179);
            this.lblTrackingNumbers.Name = "lblTrackingNumbers";
            this.lblTrackingNumbers.Size = new System.Drawing.Size(144, 19);
            this.lblTrackingNumbers.Text = "TRACKING NUMBERS";
            // 
            // btnKey
            // 
            this.btnKey.Location = new System.Drawing.Point(10, 264);
            this.btnKey.Name = "btnKey";
            this.btnKey.Size = new System.Drawing.Size(36, 20);
            this.btnKey.TabIndex = 4;
            this.btnKey.Text = "KEY";
            this.btnKey.Click += new System.EventHandler(this.btnKey_Click);
            // 
            // lblLoop
            // 
            this.lblLoop.Enabled = false;
            this.lblLoop.Location = new System.Drawing.Point(10, 115);
            this.lblLoop.Name = "lblLoop";
            this.lblLoop.Size = new System.Drawing.Size(51, 20);
            this.lblLoop.Text = "LOOP";
            // 
            // txtLoop
            // 
            this.txtLoop.Enabled = false;
            this.txtLoop.Location = new System.Drawing.Point(67, 114);
            this.txtLoop.MaxLength = 3;
            this.txtLoop.Name = "txtLoop";
            this.txtLoop.Size = new System.Drawing.Size(41, 21);
            this.txtLoop.TabIndex = 2;
            this.txtLoop.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
            this.txtLoop.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // txtDetail
            // 
            this.txtDetail.Enabled = false;
            this.txtDetail.Location = new System.Drawing.Point(67, 143);
            this.txtDetail.MaxLength = 25;
            this.txtDetail.Name = "txtDetail";
            this.txtDetail.Size = new System.Drawing.Size(147, 21);
            this.txtDetail.TabIndex = 3;
            this.txtDetail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
            this.txtDetail.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
            // 
            // lblDetail
            // 
            this.lblDetail.Enabled = false;
            this.lblDetail.Location = new System.Drawing.Point(9, 144);
            this.lblDetail.Name = "lblDetail";
            this.lblDetail.Size = new System.Drawing.Size(51, 20);
            this.lblDetail.Text = "DETAIL";
            // 
            // frmBulkScan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.ControlBox = false;
            this.Controls.Add(this.lblDetail);
            this.Controls.Add(this.txtDetail);
            this.Controls.Add(this.txtLoop);
            this.Controls.Add(this.lblLoop);
            this.Controls.Add(this.btnKey);
            this.Controls.Add(this.lblTrackingNumbers);
            this.Controls.Add(this.lstTracking);
            this.Controls.Add(this.dtpDate);
            this.Controls.Add(this.cboScanType);
            this.Controls.Add(this.lblScanType);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.lblBuildingScan);
            this.MinimizeBox = false;
            this.Name = "frmBulkScan";
            this.Text = "UPS TPD";
            this.Deactivate += new System.EventHandler(this.frmBulkScan_Deactivate);
            this.Load += new System.EventHandler(this.frmBulkScan_Load);
            this.Activated += new System.EventHandler(this.frmBulkScan_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmBulkScan_Closing);
            this.ResumeLayout(false);
        }
        #endregion
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label lblBuildingScan;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.Label lblScanType;
        private System.Windows.Forms.ComboBox cboScanType;
        private System.Windows.Forms.DateTimePicker dtpDate;
        private System.Windows.Forms.ListBox lstTracking;
        private System.Windows.Forms.Label lblTrackingNumbers;
        private System.Windows.Forms.Button btnKey;
        private System.Windows.Forms.Label lblLoop;
        private NorleRio.MyTextBox txtLoop;
        private NorleRio.MyTextBox txtDetail;
        private System.Windows.Forms.Label lblDetail;
    }
}
