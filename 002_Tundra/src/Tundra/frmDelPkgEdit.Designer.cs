namespace Tundra
{
    partial class frmDelPkgEdit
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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.lblDelivery = new System.Windows.Forms.Label();
            this.lblTrackNo = new System.Windows.Forms.Label();
            this.lblAmountDue = new System.Windows.Forms.Label();
            this.txtAmountDue = new NorleRio.MyTextBox();
            this.btnVoid = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtCollect = new NorleRio.MyTextBox();
            this.lblCol = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblDelivery
            // 
            this.lblDelivery.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblDelivery.Location = new System.Drawing.Point(8, 8);
            this.lblDelivery.Name = "lblDelivery";
            this.lblDelivery.Size = new System.Drawing.Size(168, 20);
            this.lblDelivery.Text = "DELIVERY PACKAGE EDIT";
            // 
            // lblTrackNo
            // 
            this.lblTrackNo.Location = new System.Drawing.Point(36, 48);
            this.lblTrackNo.Name = "lblTrackNo";
            this.lblTrackNo.Size = new System.Drawing.Size(164, 20);
            this.lblTrackNo.Text = "Tracking no.";
            // 
            // lblAmountDue
            // 
            this.lblAmountDue.Location = new System.Drawing.Point(4, 116);
            this.lblAmountDue.Name = "lblAmountDue";
            this.lblAmountDue.Size = new System.Drawing.Size(132, 20);
            this.lblAmountDue.Text = "AMOUNT DUE";
            // 
            // txtAmountDue
            // 
            this.txtAmountDue.Location = new System.Drawing.Point(144, 116);
            this.txtAmountDue.Name = "txtAmountDue";
            this.txtAmountDue.Size = new System.Drawing.Size(88, 21);
            this.txtAmountDue.TabIndex = 3;
            this.txtAmountDue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAmountDue_KeyPress);
            // 
            // btnVoid
            // 
            this.btnVoid.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnVoid.Location = new System.Drawing.Point(16, 188);
            this.btnVoid.Name = "btnVoid";
            this.btnVoid.Size = new System.Drawing.Size(92, 20);
            this.btnVoid.TabIndex = 4;
            this.btnVoid.Text = "VOID PKG";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(152, 188);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 20);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnCancel.Location = new System.Drawing.Point(152, 220);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 20);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            // 
            // txtCollect
            // 
            this.txtCollect.Location = new System.Drawing.Point(144, 143);
            this.txtCollect.MaxLength = 10;
            this.txtCollect.Name = "txtCollect";
            this.txtCollect.Size = new System.Drawing.Size(88, 21);
            this.txtCollect.TabIndex = 40;
            this.txtCollect.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAmountDue_KeyPress);
            // 
            // lblCol
            // 
            this.lblCol.Location = new System.Drawing.Point(3, 144);
            this.lblCol.Name = "lblCol";
            this.lblCol.Size = new System.Drawing.Size(52, 20);
            this.lblCol.Text = "$COL";
            // 
            // frmDelPkgEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.ControlBox = false;
            this.Controls.Add(this.lblCol);
            this.Controls.Add(this.txtCollect);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnVoid);
            this.Controls.Add(this.txtAmountDue);
            this.Controls.Add(this.lblAmountDue);
            this.Controls.Add(this.lblTrackNo);
            this.Controls.Add(this.lblDelivery);
            this.MinimizeBox = false;
            this.Name = "frmDelPkgEdit";
            this.Text = "UPS TPD";
            this.Load += new System.EventHandler(this.frmDelPkgEdit_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label lblAmountDue;
        public NorleRio.MyTextBox txtAmountDue;
        private System.Windows.Forms.Button btnVoid;
        private System.Windows.Forms.Button btnOk;
        public System.Windows.Forms.Label lblTrackNo;
        private System.Windows.Forms.Button btnCancel;
        public System.Windows.Forms.Label lblDelivery;
        private NorleRio.MyTextBox txtCollect;
        private System.Windows.Forms.Label lblCol;
         
    }
}
