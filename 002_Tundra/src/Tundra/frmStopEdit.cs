/*
 * A dialog for editing a stop's collection. Before showing it, the caller fills the public labels
 * and the cod, cheque and cash flags, which Load applies. Done parses the collected amount, checks
 * its range and the payment method, writes cash and cheque back, then returns Yes. The constructor
 * translates the captions through Global.TransDialog and registers the pop-up keyboard. The two
 * check boxes are kept mutually exclusive.
 */
namespace Tundra
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Summary description for frmStopEdit.
    /// </summary>
    public class frmStopEdit : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label lblStop;
        private System.Windows.Forms.Label lblAmtDue;
        private System.Windows.Forms.Label lblCollected;
        private System.Windows.Forms.CheckBox chkCash;
        private System.Windows.Forms.CheckBox chkCheque;
        private System.Windows.Forms.Label lblRemarks;
        private System.Windows.Forms.Button btnDone;

        public System.Windows.Forms.Label lblTrackNo;
        public System.Windows.Forms.Label lblDue;
        public NorleRio.MyTextBox txtCollected;
        public NorleRio.MyTextBox txtRemarks;
        private Keypop keybd;
        /// <summary>
        /// These flags are inputs read at Load and, after a Yes result, outputs set by Done; cod
        /// only changes the title.
        /// </summary>
        public bool cod, cheque, cash;
        private System.Windows.Forms.Button btnCancel;

        public frmStopEdit()
        {
            InitializeComponent();

            // Each entry pairs a control with its alternate-language caption, and the whole set is
            // handed to Global.TransDialog.
            Global.LangTrans[] lang = {new Global.LangTrans (this.btnDone, "COMP"),
										  new Global.LangTrans (this.lblStop, "@ STOP COLIS"),
										  new Global.LangTrans (this.lblAmtDue, "MONTANT:"),
										  new Global.LangTrans (this.lblCollected, "PERCU:"),
										  new Global.LangTrans (this.lblRemarks, "REMARQUES")
									  };
            Global.TransDialog(lang);
            keybd = new Keypop();
            keybd.Add(txtRemarks, "REMARKS");
            keybd.Add(txtCollected, "AMOUNT COLLECTED");
        }

        private void frmStopEdit_Load(object sender, System.EventArgs e)
        {
            if (cod) lblStop.Text = "COD PACKAGE";
            chkCheque.Checked = cheque;
            chkCash.Checked = cash;
        }

        private void btnDone_Click(object sender, System.EventArgs e)
        {
            double amt = 0;
            try
            {
                amt = Convert.ToDouble(txtCollected.Text);
            }
            catch
            {
                if (txtCollected.Text.Trim().Length == 0)
                    amt = 0;
                else
                    amt = -1;
            }

            // The upper bound is exclusive: 999999.99 passes and 1000000 is rejected.
            if (amt < 0 || amt >= 1000000)
            {
                MessageBox.Show(Global.GetLang("Invalid Collection Amount", "Montant Invalide"),
                                                "", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            cheque = chkCheque.Checked;
            cash = chkCash.Checked;
            // A zero amount reports cash even if neither box is checked, so the method check below
            // cannot block it.
            if (amt == 0)
            {
                cash = true;
                cheque = false; // to force the logic below
            }

            // A positive amount needs one box checked; the change handlers keep both from being
            // checked at once.
            if (!cheque && !cash && amt > 0)
            {
                MessageBox.Show("Please select one of cash or cheque");
                return;
            }

            this.DialogResult = DialogResult.Yes;
        }

        private void chkCash_Click(object sender, System.EventArgs e)
        {

        }

        private void chkCheque_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Clearing the other box fires its handler, which does nothing because it acts only
            // when checked, so there is no loop. Both boxes may still end up unchecked.
            if (chkCheque.Checked) chkCash.Checked = false;
        }

        private void chkCash_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (chkCash.Checked) chkCheque.Checked = false;
        }

        private void txtRemarks_KeyPress(object sender, KeyPressEventArgs e)
        {
            Global.AlphaNumOnly(e);
        }

        private void txtCollected_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Global.FloatOnly filters key presses in the amount box.
            Global.FloatOnly(e);
        }

        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            // Wired only to txtRemarks; it upper-cases the box after each key release.
            Global.TextBoxToUpper((TextBox)sender);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.lblStop = new System.Windows.Forms.Label();
            this.lblTrackNo = new System.Windows.Forms.Label();
            this.lblAmtDue = new System.Windows.Forms.Label();
            this.lblDue = new System.Windows.Forms.Label();
            this.lblCollected = new System.Windows.Forms.Label();
            this.txtCollected = new NorleRio.MyTextBox();
            this.chkCash = new System.Windows.Forms.CheckBox();
            this.chkCheque = new System.Windows.Forms.CheckBox();
            this.lblRemarks = new System.Windows.Forms.Label();
            this.txtRemarks = new NorleRio.MyTextBox();
            this.btnDone = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblStop
            // 
            this.lblStop.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblStop.Location = new System.Drawing.Point(8, 8);
            this.lblStop.Name = "lblStop";
            this.lblStop.Size = new System.Drawing.Size(164, 20);
            this.lblStop.Text = "PACKAGE EDIT";
            // 
            // lblTrackNo
            // 
            this.lblTrackNo.Location = new System.Drawing.Point(20, 39);
            this.lblTrackNo.Name = "lblTrackNo";
            this.lblTrackNo.Size = new System.Drawing.Size(200, 20);
            this.lblTrackNo.Text = "1Z";
            // 
            // lblAmtDue
            // 
            this.lblAmtDue.Location = new System.Drawing.Point(20, 70);
            this.lblAmtDue.Name = "lblAmtDue";
            this.lblAmtDue.Size = new System.Drawing.Size(92, 20);
            this.lblAmtDue.Text = "AMOUNT DUE:";
            // 
            // lblDue
            // 
            this.lblDue.Location = new System.Drawing.Point(120, 70);
            this.lblDue.Name = "lblDue";
            this.lblDue.Size = new System.Drawing.Size(100, 20);
            this.lblDue.Text = "23.05";
            // 
            // lblCollected
            // 
            this.lblCollected.Location = new System.Drawing.Point(20, 100);
            this.lblCollected.Name = "lblCollected";
            this.lblCollected.Size = new System.Drawing.Size(92, 20);
            this.lblCollected.Text = "COLLECTED:";
            // 
            // txtCollected
            // 
            this.txtCollected.Location = new System.Drawing.Point(120, 100);
            this.txtCollected.Name = "txtCollected";
            this.txtCollected.Size = new System.Drawing.Size(100, 21);
            this.txtCollected.TabIndex = 5;
            this.txtCollected.KeyPress += new KeyPressEventHandler(this.txtCollected_KeyPress);
            // 
            // chkCash
            // 
            this.chkCash.Location = new System.Drawing.Point(24, 134);
            this.chkCash.Name = "chkCash";
            this.chkCash.Size = new System.Drawing.Size(80, 20);
            this.chkCash.TabIndex = 6;
            this.chkCash.Text = "CASH";
            this.chkCash.CheckStateChanged += new System.EventHandler(this.chkCash_CheckStateChanged);
            this.chkCash.Click += new System.EventHandler(this.chkCash_Click);
            // 
            // chkCheque
            // 
            this.chkCheque.Location = new System.Drawing.Point(136, 134);
            this.chkCheque.Name = "chkCheque";
            this.chkCheque.Size = new System.Drawing.Size(96, 20);
            this.chkCheque.TabIndex = 7;
            this.chkCheque.Text = "CHEQUE";
            this.chkCheque.CheckStateChanged += new System.EventHandler(this.chkCheque_CheckStateChanged);
            // 
            // lblRemarks
            // 
            this.lblRemarks.Location = new System.Drawing.Point(20, 169);
            this.lblRemarks.Name = "lblRemarks";
            this.lblRemarks.Size = new System.Drawing.Size(100, 20);
            this.lblRemarks.Text = "REMARKS";
            // 
            // txtRemarks
            // 
            this.txtRemarks.Location = new System.Drawing.Point(20, 192);
            this.txtRemarks.MaxLength = 15;
            this.txtRemarks.Name = "txtRemarks";
            this.txtRemarks.Size = new System.Drawing.Size(200, 21);
            this.txtRemarks.TabIndex = 9;
            this.txtRemarks.KeyPress += new KeyPressEventHandler(this.txtRemarks_KeyPress);
            this.txtRemarks.KeyUp += new KeyEventHandler(this.txt_KeyUp);
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(148, 238);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(72, 20);
            this.btnDone.TabIndex = 10;
            this.btnDone.Text = "DONE";
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(20, 238);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 20);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = "Cancel";
            // 
            // frmStopEdit
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.txtRemarks);
            this.Controls.Add(this.lblRemarks);
            this.Controls.Add(this.chkCheque);
            this.Controls.Add(this.chkCash);
            this.Controls.Add(this.txtCollected);
            this.Controls.Add(this.lblCollected);
            this.Controls.Add(this.lblDue);
            this.Controls.Add(this.lblAmtDue);
            this.Controls.Add(this.lblTrackNo);
            this.Controls.Add(this.lblStop);
            this.MinimizeBox = false;
            this.Name = "frmStopEdit";
            this.Text = "DALSALOR TPD";
            this.Load += new System.EventHandler(this.frmStopEdit_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
