/*
 * Asks for a cash-on-delivery amount and closes with OK only when the text parses to a value above
 * zero and below one million. Typed keys pass through a float filter. The text box is also
 * registered with a Keypop under the caption "COD AMOUNT". After OK, the caller reads the parsed
 * value from amtdue.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorleRio;

namespace Tundra
{
	public class frmCODAmt : System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        private Label lblCOD;
        private MyTextBox txtCODAmt;
        private Button btnOk;
        public Label lblFor;
        /// <summary>
        /// Reset to 0 on each OK press, so text that fails to parse reads as 0 rather than a stale
        /// amount.
        /// </summary>
        public double amtdue;
        Keypop keybd;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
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
            this.lblCOD = new System.Windows.Forms.Label();
            this.txtCODAmt = new MyTextBox();
            this.lblFor = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCOD
            // 
            this.lblCOD.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblCOD.Location = new System.Drawing.Point(8, 8);
            this.lblCOD.Name = "lblCOD";
            this.lblCOD.Size = new System.Drawing.Size(96, 20);
            this.lblCOD.Text = "COD AMOUNT";
            // 
            // txtCODAmt
            // 
            this.txtCODAmt.Location = new System.Drawing.Point(116, 8);
            this.txtCODAmt.Name = "txtCODAmt";
            this.txtCODAmt.Size = new System.Drawing.Size(110, 21);
            this.txtCODAmt.TabIndex = 1;
            this.txtCODAmt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCODAmt_KeyPress);
            // 
            // lblFor
            // 
            this.lblFor.Location = new System.Drawing.Point(7, 37);
            this.lblFor.Name = "lblFor";
            this.lblFor.Size = new System.Drawing.Size(215, 20);
            this.lblFor.Text = "for";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(154, 64);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 20);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // frmCODAmt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblFor);
            this.Controls.Add(this.txtCODAmt);
            this.Controls.Add(this.lblCOD);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.Name = "frmCODAmt";
            this.Text = "Parcel TPD";
            this.Load += new System.EventHandler(this.frmCODAmt_Load);
            this.ResumeLayout(false);

        }
        #endregion

		public frmCODAmt()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            Global.LangTrans[] CConv = { new Global.LangTrans(lblCOD,"MONTANT COD") };
            Global.TransDialog(CConv);
            keybd = new Keypop();
            keybd.Add(txtCODAmt, "COD AMOUNT");
		}
        private void btnOk_Click(object sender, EventArgs e)
        {
            amtdue = 0;
            // A failed parse leaves amtdue at 0, which the range check rejects. For example, "abc"
            // gives 0 and a warning, and "1000000" is also refused because both bounds are
            // exclusive.
            try { amtdue = Convert.ToDouble(txtCODAmt.Text); }
            catch { }
            if (amtdue <= 0 || amtdue >= 1000000)
            {
                MessageBox.Show(Global.GetLang("Invalid COD Amount","Montant Invalide"), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
            // Setting DialogResult closes the modal form. The invalid path returns before this, so
            // the form stays open for another try.
            DialogResult = DialogResult.OK;
        }

        private void txtCODAmt_KeyPress(object sender, KeyPressEventArgs e)
        {
            Global.FloatOnly(e);
        }

        private void frmCODAmt_Load(object sender, EventArgs e)
        {
            // Selecting all the text lets a new entry replace any preset amount.
            txtCODAmt.SelectAll();
        }
	}
}
