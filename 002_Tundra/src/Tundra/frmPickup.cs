/*
 * Edits one pickup stop on a manifest day: customer name and address, a customer lookup, package
 * entry, an exception code and completion. The caller sets maniDate, dailySeqno and insertFlag
 * before the form loads. Load then fills the fields from an existing stop row and keeps its
 * stopkey, or leaves stopkey at -1. Done, exception and package actions each run only when
 * Global.CheckPostal returns false and Global.UpdateCustomer succeeds. They then call
 * Global.UpdateStopRecord with type "P", which returns the stop key and may change insertFlag and
 * dailySeqno through ref.
 */
namespace Tundra
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmPickup : Form
    {
        /// <summary>
        /// When true, Load skips reading an existing stop. It is passed by ref to UpdateStopRecord,
        /// so that call can change it.
        /// </summary>
        public bool insertFlag;
        /// <summary>
        /// The manifest day used as the stop's schdate; Load matches it at midnight.
        /// </summary>
        public DateTime maniDate;
        private Keypop keybd;
        private NorleRio.MyTextBox txtPostal;
        private Label lblPostal;
        private Label lblProv;
        private NorleRio.MyTextBox txtCity;
        private Label lblCity;
        private NorleRio.MyTextBox txtAddr;
        private Label lblAddr;
        private NorleRio.MyTextBox txtName;
        private Label lblName;
        private Button btnSearch;
        private Label lblPickup;
        private Button btnExcp;
        private NorleRio.MyTextBox txtProv;
        private Label lblStat;
        private Button btnExit;
        private IContainer components;
        private MainMenu mainMenu1;
        private Button btnPackage;
        private Button btnDone;
        private Label lblPkg;
        private Label lblStatus;
        /// <summary>
        /// A negative value makes Load skip the lookup. It is passed by ref to UpdateStopRecord
        /// along with insertFlag.
        /// </summary>
        public int dailySeqno;
        /// <summary>
        /// Set to -1 in Load, which means no editable stop: either none was found or the stop is
        /// already completed. Each save action overwrites it with UpdateStopRecord's result.
        /// </summary>
        public int stopkey;

        public frmPickup()
        {
            this.InitializeComponent();
            // Captions of these six controls go through Global.TransDialog with their
            // alternate-language texts.
            Global.LangTrans[] tralist = new Global.LangTrans[] { new Global.LangTrans(this.btnPackage, "COLIS"), new Global.LangTrans(this.btnSearch, "CHERCHE"), new Global.LangTrans(this.lblName, "NOM"), new Global.LangTrans(this.lblAddr, "ADR"), new Global.LangTrans(this.lblCity, "VILLE"), new Global.LangTrans(this.btnDone, "COMP") };
            Global.TransDialog(tralist);
            // These default values are overwritten by Load when an existing stop is found, because
            // Load runs after the constructor.
            this.txtProv.Text = MyAppSettings.Default.DefProvince;
            this.txtCity.Text = MyAppSettings.Default.DefCity;
            this.lblStatus.Text = Global.GetLang("Pending", "En attente");
            // Registers each text box with Keypop under a localized prompt title.
            this.keybd = new Keypop();
            this.keybd.Add(this.txtAddr, Global.GetLang("ADDRESS", "ADRESSE"));
            this.keybd.Add(this.txtCity, Global.GetLang("CITY", "VILLE"));
            this.keybd.Add(this.txtName, Global.GetLang("NAME", "NOM"));
            this.keybd.Add(this.txtPostal, Global.GetLang("POSTAL", "POSTAL"));
            this.keybd.Add(this.txtProv, Global.GetLang("PROVINCE", "PROVINCE"));
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            // The && short-circuits: a postal check that returns true stops everything, and the
            // customer is only updated after the postal check passes.
            if (!Global.CheckPostal(this.txtPostal) && Global.UpdateCustomer(this.txtName.Text, this.txtAddr.Text, this.txtCity.Text, this.txtProv.Text, this.txtPostal.Text))
            {
                // The stop is saved or created first, so the re-read below sees the current row
                // and key.
                this.stopkey = Global.UpdateStopRecord(this.maniDate, ref this.insertFlag, ref this.dailySeqno, this.txtName.Text, this.txtAddr.Text, this.txtCity.Text, this.txtProv.Text, this.txtPostal.Text, "P");
                NorleRio.SqlStmt stmt = new NorleRio.SqlStmt();
                stmt.Execute("SELECT * FROM stop WHERE stopkey = " + this.stopkey.ToString());
                stmt.Read();
                // A non-null puexcode marks an exception stop, which may be completed with no
                // packages.
                bool voidStop = !stmt.IsDBNull("puexcode");
                // With zero packages and no exception code, nothing is updated. The form still
                // closes with Yes below.
                if (Global.GetPackageCount(stmt, this.stopkey, false) > 0 || voidStop)
                {
                    // The default button is No, so an accidental Enter does not complete the stop.
                    if (MessageBox.Show(Global.GetLang("Complete this pickup?", "Termine ce pickup?"), "Tundra", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        NorleRio.SqlHelper helper = new NorleRio.SqlHelper();
                        // Completion stamps the local time, sets status C and clears sent.
                        helper.Add("completed", DateTime.Now);
                        helper.Add("status", "C");
                        helper.Add("sent", false);
                        stmt.ExecuteNonQuery(helper.BuildUpdate("UPDATE stop", "WHERE stopkey = " + this.stopkey.ToString()));
                    }
                }
                stmt.Close();
                // Returned whether or not the user confirmed completion.
                this.DialogResult = DialogResult.Yes;
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnExcp_Click(object sender, EventArgs e)
        {
            if (!Global.CheckPostal(this.txtPostal))
            {
                NorleRio.SqlStmt stmt = new NorleRio.SqlStmt();
                // An exception is allowed only when the package count is zero or no stop exists
                // yet (stopkey -1). Otherwise the user is told to void packages first.
                if (Global.GetPackageCount(stmt, this.stopkey, true) == 0 || (this.stopkey == -1))
                {
                    if (Global.UpdateCustomer(this.txtName.Text, this.txtAddr.Text, this.txtCity.Text, this.txtProv.Text, this.txtPostal.Text))
                    {
                        frmStatusCodes codes = new frmStatusCodes();
                        codes.statType = 4;
                        DialogResult dialogResult = codes.ShowDialog();
                        // The code is read before the dialog is disposed.
                        string statusCode = codes.statusCode;
                        codes.Dispose();
                        codes = null;
                        Global.FormBringToFront(this);
                        if (dialogResult == DialogResult.OK)
                        {
                            // The stop is saved before puexcode is written, so a new stop has a
                            // key to update.
                            this.stopkey = Global.UpdateStopRecord(this.maniDate, ref this.insertFlag, ref this.dailySeqno, this.txtName.Text, this.txtAddr.Text, this.txtCity.Text, this.txtProv.Text, this.txtPostal.Text, "P");
                            NorleRio.SqlHelper helper = new NorleRio.SqlHelper();
                            helper.Add("puexcode", statusCode);
                            helper.Add("sent", false);
                            stmt.ExecuteNonQuery(helper.BuildUpdate("UPDATE stop", "WHERE stopkey = " + this.stopkey.ToString()));
                            // Re-enters the Done path. It repeats the checks and the save, now
                            // sees the non-null puexcode, and offers completion.
                            this.btnDone_Click(sender, e);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(Global.GetLang("VOID any packages before changing pickup status", "Annuler colis avant de changer le statut"), "Tundra", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
                stmt.Close();
            }
        }

        private void btnPackage_Click(object sender, EventArgs e)
        {
            // The customer and stop must both be saved before frmStopUpdate can edit packages for
            // this stopkey.
            if (!Global.CheckPostal(this.txtPostal) && Global.UpdateCustomer(this.txtName.Text, this.txtAddr.Text, this.txtCity.Text, this.txtProv.Text, this.txtPostal.Text))
            {
                this.stopkey = Global.UpdateStopRecord(this.maniDate, ref this.insertFlag, ref this.dailySeqno, this.txtName.Text, this.txtAddr.Text, this.txtCity.Text, this.txtProv.Text, this.txtPostal.Text, "P");
                frmStopUpdate stupdate = new frmStopUpdate();
                stupdate.stopkey = this.stopkey;
                stupdate.pickupFlag = true;
                DialogResult result = stupdate.ShowDialog();
                stupdate.Dispose();
                stupdate = null;
                // Yes, Abort or No from the package form close this form with OK. Any other result
                // keeps it open and refreshes the package count label.
                if ((result == DialogResult.Yes) || (result == DialogResult.Abort) || (result == DialogResult.No))
                {
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    NorleRio.SqlStmt stmt = new NorleRio.SqlStmt();
                    this.lblPkg.Text = "PKG=" + Global.GetPackageCount(stmt, this.stopkey, true);
                    stmt.Close();
                }
                Global.FormBringToFront(this);
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            frmCustList clist = new frmCustList();
            // The current name seeds the customer search before the list is shown.
            clist.txtSearch.Text = this.txtName.Text;
            clist.RefreshCust();
            // Yes from the list means a customer was chosen; selectedNdx is its key.
            if (clist.ShowDialog() == DialogResult.Yes)
            {
                NorleRio.SqlStmt stmt = new NorleRio.SqlStmt();
                stmt.Execute(string.Format("SELECT * FROM customer WHERE ndx = {0}", clist.selectedNdx));
                // The fields are replaced only when the customer row is found.
                if (stmt.Read())
                {
                    this.txtName.Text = stmt.fetch("name");
                    this.txtAddr.Text = stmt.fetch("address");
                    this.txtCity.Text = stmt.fetch("city");
                    this.txtProv.Text = stmt.fetch("prov");
                    this.txtPostal.Text = stmt.fetch("postal");
                }
                stmt.Close();
            }
            clist.Dispose();
            clist = null;
            Global.FormBringToFront(this);
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void frmPickup_Closing(object sender, CancelEventArgs e)
        {
        }

        private void frmPickup_Load(object sender, EventArgs e)
        {
            // Reset before the lookup, so a missing or completed stop leaves -1.
            this.stopkey = -1;
            // Runs only for an existing sequence number that is not being inserted.
            if ((this.dailySeqno >= 0) && !this.insertFlag)
            {
                NorleRio.SqlStmt stmt = new NorleRio.SqlStmt();
                // Example: dailySeqno 3 matches the row with dailyseq = 3 and schdate at 00:00:00
                // of maniDate.
                stmt.Execute("SELECT * FROM stop WHERE schdate = {ts '" + this.maniDate.ToString("yyyy-MM-dd") + " 00:00:00'} and dailyseq = " + this.dailySeqno.ToString());
                if (stmt.Read())
                {
                    int pkgs = stmt.fetchInt("pkgs");
                    this.lblPkg.Text = "PKG=" + pkgs.ToString();
                    // A stop that already has packages cannot take an exception code here.
                    if (pkgs > 0)
                    {
                        this.btnExcp.Enabled = false;
                    }
                    this.stopkey = stmt.fetchInt("stopkey");
                    this.txtName.Text = stmt.fetch("custname");
                    this.txtAddr.Text = stmt.fetch("address");
                    this.txtCity.Text = stmt.fetch("city");
                    this.txtProv.Text = stmt.fetch("prov");
                    this.txtPostal.Text = stmt.fetch("postal");
                    // A completed stop becomes read-only: stopkey goes back to -1 and every action
                    // except Exit is disabled.
                    if (stmt.fetch("status") == "C")
                    {
                        this.stopkey = -1;
                        this.lblStatus.Text = Global.GetLang("Completed", "Termine");
                        this.btnExcp.Enabled = false;
                        this.btnSearch.Enabled = false;
                        this.btnPackage.Enabled = false;
                        this.btnDone.Enabled = false;
                    }
                }
                stmt.Close();
            }
        }

        /// <summary>
        /// Lays out a 240x268 client area. MaxLength caps name at 25, address and city at 30,
        /// province at 2 and postal at 6 characters. Each text box is wired to an uppercase handler
        /// and a key filter.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.btnPackage = new Button();
            this.btnDone = new Button();
            this.lblPkg = new Label();
            this.lblStatus = new Label();
            this.txtPostal = new NorleRio.MyTextBox();
            this.lblPostal = new Label();
            this.lblProv = new Label();
            this.txtCity = new NorleRio.MyTextBox();
            this.lblCity = new Label();
            this.txtAddr = new NorleRio.MyTextBox();
            this.lblAddr = new Label();
            this.txtName = new NorleRio.MyTextBox();
            this.lblName = new Label();
            this.btnSearch = new Button();
            this.lblPickup = new Label();
            this.btnExcp = new Button();
            this.txtProv = new NorleRio.MyTextBox();
            this.lblStat = new Label();
            this.btnExit = new Button();
            this.SuspendLayout();
            this.btnPackage.Location = new Point(178, 238);
            this.btnPackage.Name = "btnPackage";
            this.btnPackage.Size = new Size(56, 20);
            this.btnPackage.TabIndex = 40;
            this.btnPackage.Text = "PKG";
            this.btnPackage.Click += new EventHandler(this.btnPackage_Click);
            this.btnDone.Location = new Point(6, 238);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new Size(58, 20);
            this.btnDone.TabIndex = 39;
            this.btnDone.Text = "DONE";
            this.btnDone.Click += new EventHandler(this.btnDone_Click);
            this.lblPkg.Location = new Point(168, 213);
            this.lblPkg.Name = "lblPkg";
            this.lblPkg.Size = new Size(60, 20);
            this.lblPkg.Text = "PKG=0";
            this.lblStatus.Location = new Point(63, 213);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(64, 20);
            this.lblStatus.Text = "Completed";
            this.txtPostal.Location = new Point(62, 184);
            this.txtPostal.MaxLength = 6;
            this.txtPostal.Name = "txtPostal";
            this.txtPostal.Size = new Size(92, 21);
            this.txtPostal.TabIndex = 38;
            this.txtPostal.KeyUp += new KeyEventHandler(this.txt_KeyUp);
            this.txtPostal.KeyPress += new KeyPressEventHandler(this.txtPostal_KeyPress);
            this.lblPostal.Location = new Point(6, 184);
            this.lblPostal.Name = "lblPostal";
            this.lblPostal.Size = new Size(52, 20);
            this.lblPostal.Text = "POSTAL";
            this.lblProv.Location = new Point(6, 152);
            this.lblProv.Name = "lblProv";
            this.lblProv.Size = new Size(52, 20);
            this.lblProv.Text = "PROV";
            this.txtCity.Location = new Point(62, 120);
            this.txtCity.MaxLength = 30;
            this.txtCity.Name = "txtCity";
            this.txtCity.Size = new Size(168, 21);
            this.txtCity.TabIndex = 36;
            this.txtCity.KeyUp += new KeyEventHandler(this.txt_KeyUp);
            this.txtCity.KeyPress += new KeyPressEventHandler(this.txtName_KeyPress);
            this.lblCity.Location = new Point(6, 120);
            this.lblCity.Name = "lblCity";
            this.lblCity.Size = new Size(52, 20);
            this.lblCity.Text = "CITY";
            this.txtAddr.Location = new Point(62, 88);
            this.txtAddr.MaxLength = 30;
            this.txtAddr.Name = "txtAddr";
            this.txtAddr.Size = new Size(168, 21);
            this.txtAddr.TabIndex = 35;
            this.txtAddr.KeyUp += new KeyEventHandler(this.txt_KeyUp);
            this.txtAddr.KeyPress += new KeyPressEventHandler(this.txtName_KeyPress);
            this.lblAddr.Location = new Point(6, 88);
            this.lblAddr.Name = "lblAddr";
            this.lblAddr.Size = new Size(52, 20);
            this.lblAddr.Text = "ADDR";
            this.txtName.Location = new Point(62, 56);
            this.txtName.MaxLength = 25;
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(168, 21);
            this.txtName.TabIndex = 34;
            this.txtName.KeyUp += new KeyEventHandler(this.txt_KeyUp);
            this.txtName.KeyPress += new KeyPressEventHandler(this.txtName_KeyPress);
            this.lblName.Location = new Point(6, 56);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(52, 20);
            this.lblName.Text = "NAME";
            this.btnSearch.Location = new Point(88, 28);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new Size(72, 20);
            this.btnSearch.TabIndex = 33;
            this.btnSearch.Text = "SEARCH";
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.lblPickup.Font = new Font("Tahoma", 9f, FontStyle.Bold);
            this.lblPickup.Location = new Point(8, 8);
            this.lblPickup.Name = "lblPickup";
            this.lblPickup.Size = new Size(136, 20);
            this.lblPickup.Text = "PICKUP STOP";
            this.btnExcp.Location = new Point(78, 238);
            this.btnExcp.Name = "btnExcp";
            this.btnExcp.Size = new Size(86, 20);
            this.btnExcp.TabIndex = 50;
            this.btnExcp.Text = "STOP EXCP";
            this.btnExcp.Click += new EventHandler(this.btnExcp_Click);
            this.txtProv.Location = new Point(62, 152);
            this.txtProv.MaxLength = 2;
            this.txtProv.Name = "txtProv";
            this.txtProv.Size = new Size(80, 21);
            this.txtProv.TabIndex = 37;
            this.txtProv.KeyUp += new KeyEventHandler(this.txt_KeyUp);
            this.txtProv.KeyPress += new KeyPressEventHandler(this.txtProv_KeyPress);
            this.lblStat.Location = new Point(6, 212);
            this.lblStat.Name = "lblStat";
            this.lblStat.Size = new Size(52, 20);
            this.lblStat.Text = "STATUS";
            this.btnExit.Location = new Point(185, 0);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(55, 20);
            this.btnExit.TabIndex = 61;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.lblStat);
            this.Controls.Add(this.txtProv);
            this.Controls.Add(this.btnExcp);
            this.Controls.Add(this.btnPackage);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.lblPkg);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.txtPostal);
            this.Controls.Add(this.lblPostal);
            this.Controls.Add(this.lblProv);
            this.Controls.Add(this.txtCity);
            this.Controls.Add(this.lblCity);
            this.Controls.Add(this.txtAddr);
            this.Controls.Add(this.lblAddr);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.lblPickup);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "frmPickup";
            this.Text = "UPS TPD";
            this.Load += new EventHandler(this.frmPickup_Load);
            this.Closing += new CancelEventHandler(this.frmPickup_Closing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shared KeyUp handler that upper-cases every text box after each key.
        /// </summary>
        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            Global.TextBoxToUpper((TextBox) sender);
        }

        /// <summary>
        /// Shared by the name, address and city boxes to filter key presses.
        /// </summary>
        private void txtName_KeyPress(object sender, KeyPressEventArgs e)
        {
            Global.AlphaNumOnly(e);
        }

        private void txtPostal_KeyPress(object sender, KeyPressEventArgs e)
        {
            Global.PostalEntry(e);
        }

        private void txtProv_KeyPress(object sender, KeyPressEventArgs e)
        {
            Global.AlphaOnly(e);
        }

        /// <summary>
        /// Deletes the package rows before the stop row for the current key. It does nothing when
        /// stopkey is -1.
        /// </summary>
        private void VoidStop()
        {
            if (this.stopkey != -1)
            {
                NorleRio.SqlStmt stmt = new NorleRio.SqlStmt();
                stmt.ExecuteNonQuery("DELETE FROM packages WHERE stopkey = " + this.stopkey.ToString());
                stmt.ExecuteNonQuery("DELETE FROM stop WHERE stopkey = " + this.stopkey.ToString());
                stmt.Close();
            }
        }
    }
}
