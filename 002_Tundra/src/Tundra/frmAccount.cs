/*
 * Shows a borderless dialog where the driver types an account number for a carrier. Keystrokes go
 * through Global.PostalEntry and the text is uppercased on each key release. The label goes
 * through Global.TransDialog so it can show its French text. The text box is registered with
 * Keypop under the same caption as the label. OK strips spaces and sets DialogResult.OK only when
 * exactly six characters remain; otherwise the dialog stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Web;
using Symbol.Barcode;
using Microsoft.Win32;
using NorleRio;

namespace Tundra
{
    public class frmAccount : System.Windows.Forms.Form
    {
        Keypop keybd;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label lblAccount;
        public MyTextBox txtAccount;
        public System.Windows.Forms.Label lblFor;
        private System.Windows.Forms.Button btnOk;
        private System.ComponentModel.IContainer components;

        public frmAccount()
        {
            InitializeComponent();
            Global.LangTrans[] LangToTrans = new Global.LangTrans[]
			{
				new Global.LangTrans(lblAccount, "No DE COMPTE") 
			};

            Global.TransDialog(LangToTrans);

            keybd = new Keypop();
            keybd.Add(txtAccount, "CARRIER ACCOUNT");
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // Spaces are removed before the length check, so "ABC 123" becomes "ABC123" and passes
            // with six characters. The cleaned text is written back, so the caller reads it
            // without spaces.
            txtAccount.Text = txtAccount.Text.Replace(" ", "");
            // MaxLength is 6, so a typed entry fails here only when it is too short. The warning
            // leaves the dialog open for another try.
            if (txtAccount.Text.Length != 6)
            {
                MessageBox.Show(Global.GetLang("Invalid Account Number", "No. de Compte Invalide"), "Tundra", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else
                DialogResult = DialogResult.OK;
        }

        private void txtAccount_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            Global.PostalEntry(e);
        }

        private void txtAccount_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            Global.TextBoxToUpper((TextBox)sender);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.lblAccount = new System.Windows.Forms.Label();
            this.txtAccount = new MyTextBox();
            this.lblFor = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblAccount
            // 
            this.lblAccount.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblAccount.Location = new System.Drawing.Point(8, 8);
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.Size = new System.Drawing.Size(116, 20);
            this.lblAccount.Text = "CARRIER ACCOUNT";
            // 
            // txtAccount
            // 
            this.txtAccount.Location = new System.Drawing.Point(134, 8);
            this.txtAccount.MaxLength = 6;
            this.txtAccount.Name = "txtAccount";
            this.txtAccount.Size = new System.Drawing.Size(92, 21);
            this.txtAccount.TabIndex = 1;
            this.txtAccount.Tag = "1";
            this.txtAccount.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtAccount_KeyUp);
            this.txtAccount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAccount_KeyPress);
            // 
            // lblFor
            // 
            this.lblFor.Location = new System.Drawing.Point(8, 36);
            this.lblFor.Name = "lblFor";
            this.lblFor.Size = new System.Drawing.Size(215, 20);
            this.lblFor.Text = "for";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(154, 64);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 20);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // frmAccount
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblFor);
            this.Controls.Add(this.txtAccount);
            this.Controls.Add(this.lblAccount);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.Name = "frmAccount";
            this.Text = "CARRIER TPD";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
