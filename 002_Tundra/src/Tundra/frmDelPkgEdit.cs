/*
 * Edits a package amount in a dialog. Before showing it, the caller sets pickupFlag, amtdue and
 * collect. With pickupFlag false the form shows one amount-due box; when it is true it shows a
 * declared-value box and a COD collect box. OK parses and range-checks both boxes, leaves the
 * results in the public fields and returns DialogResult.OK. Void returns Cancel and Cancel returns
 * No, so the caller can tell the three outcomes apart.
 */
using System;
using System.Windows.Forms;


namespace Tundra
{
    public partial class frmDelPkgEdit : System.Windows.Forms.Form
    {
        /// <summary>
        /// Load reads this once, so it must be set before the form is shown.
        /// </summary>
        public bool pickupFlag;
        public double amtdue=0;
        public double collect = 0;
        Keypop keybd;

        public frmDelPkgEdit()
        {
            InitializeComponent();

            Global.LangTrans[] langMap = {
                       new Global.LangTrans(this.lblAmountDue, "MONTANT"),
                       new Global.LangTrans(this.btnVoid, "VOID COLIS") };

            Global.TransDialog(langMap);
        }

        private void frmDelPkgEdit_Load(object sender, System.EventArgs e)
        {
            keybd = new Keypop();
            txtCollect.Visible = pickupFlag;
            lblCol.Visible = pickupFlag;
            if (pickupFlag) {
                lblAmountDue.Text = Global.GetLang("DECLARED VALUE:", "VALEUR DECLAREE");
                keybd.Add(txtAmountDue, Global.GetLang("DECLARED VALUE", "VALEUR DECLAREE"));
                keybd.Add(txtCollect, Global.GetLang("COD COLLECT", "COD"));
                // With "#####0.00" a value always has two decimals and at least one integer digit:
                // 5 becomes "5.00" and 1234.5 becomes "1234.50".
                txtCollect.Text=collect.ToString("#####0.00");
            }
            else {
                lblAmountDue.Text=Global.GetLang("AMOUNT DUE:","MONTANT:");
                keybd.Add(txtAmountDue, Global.GetLang("COD AMOUNT DUE", "MONTANT COD"));
            }
            txtAmountDue.Text = amtdue.ToString("#####0.00");
            txtAmountDue.SelectAll();
        }

        
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // Text that does not parse, including an empty box, becomes 0. Collect is checked
            // first, and the amount-due box is parsed only after collect passes.
            collect = 0;
            try
            {
                collect = Convert.ToDouble(txtCollect.Text);
            }
            catch
            {
                collect = 0d;
            }
            // The upper bound is exclusive: 999999.99 passes and 1000000 is refused.
            if (collect < 0 || collect >= 1000000)
            {
                MessageBox.Show(Global.GetLang("Invalid  amount must be between 0 and 999,999", "No. Invalide. Entre 0 et 999,999"), "Tundra",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning,
                                        MessageBoxDefaultButton.Button1);
                return;
            }

            amtdue = 0;
            try
            {
                amtdue = Convert.ToDouble(txtAmountDue.Text);
            }
            catch
            {
            }
            if (amtdue < 0 || amtdue >= 1000000)
            {
                MessageBox.Show(Global.GetLang("Invalid Amount", "Montant Invalide"), "Tundra",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning,
                                        MessageBoxDefaultButton.Button1);
                // After a failed check the dialog stays open. The fields already parsed keep their
                // new values.
                return;
            }
            // Setting DialogResult closes the modal dialog. This is the only path that returns OK.
            DialogResult = DialogResult.OK;
        }

        private void txtAmountDue_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Both amount boxes share this handler, which passes each keypress to
            // Global.FloatOnly.
            Global.FloatOnly(e);
        }

    }
}
