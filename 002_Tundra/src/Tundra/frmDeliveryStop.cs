/*
 * Edits one delivery stop for a manifest date: the form loads an existing stop by date and daily
 * sequence number, lets the user fill the customer fields by hand or from the customer search
 * dialog, and saves through Global.UpdateCustomer and Global.UpdateStopRecord. Callers set
 * dailySeqno, insertFlag and maniDate before the form loads, because the Load handler reads them.
 * Adding packages first saves the stop, then opens the delivery list with its key and renumbers
 * the day's stops. DONE saves the stop with status "D" and shows its summary.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using NorleRio;

namespace Tundra {
	public class frmDeliveryStop : System.Windows.Forms.Form {
		/// <summary>
		/// Sequence of the stop within maniDate. A negative value skips loading in Load and blocks
		/// btnStop_Click. It is passed by ref to Global.UpdateStopRecord, which may change it.
		/// </summary>
		public int dailySeqno ;
		/// <summary>
		/// When true, the stop is treated as new: Load does not read it and DONE does nothing. It
		/// is passed by ref to UpdateStopRecord together with dailySeqno.
		/// </summary>
		public bool insertFlag;
		/// <summary>
		/// Key of the loaded stop. Load sets it to -1 for a completed stop, which makes
		/// btnStop_Click refuse to save.
		/// </summary>
		private int stopkey;
		public DateTime maniDate;
		private Keypop keybd;

		private IContainer components;
		private MainMenu mainMenu1;
		private Label lblDelivery;
		private Button btnSearch;
		private Label lblName;
		private MyTextBox txtName;
		private Label lblAddr;
		private MyTextBox txtAddr;
		private Label lblCity;
		private MyTextBox txtCity;
		private Label lblProv;
		private Label lblPostal;
		private MyTextBox txtPostal;
		private Label lblStat;
		private Label lblStatus;
		private Label lblPkg;
		private Button btnStop;
		private Button btnPackage;
		private MyTextBox txtProv;
		private Button btnExit;

		public frmDeliveryStop() {
			InitializeComponent();
			Global.TransDialog(new Global.LangTrans[] {
														  new Global.LangTrans(lblDelivery,"LIVRAISON"),
														  new Global.LangTrans(btnSearch,"CHERCHE"),
														  new Global.LangTrans(lblName,"NOM"),
														  new Global.LangTrans(lblAddr,"ADR"),
														  new Global.LangTrans(lblCity,"VILLE"),
														  new Global.LangTrans(btnPackage,"COLIS"),
														  new Global.LangTrans(lblStat,"STATUT"),
														  new Global.LangTrans(lblStatus,"Termine")
													  });
			// These are defaults for a new stop; Load overwrites them when it reads an existing
			// stop.
			txtProv.Text = MyAppSettings.Default.DefProvince;
			txtCity.Text = MyAppSettings.Default.DefCity;
			// Replaces the design-time "Completed" text and its translation set above, so the stop
			// shows as pending until Load finds status "C".
			lblStatus.Text = Global.GetLang("Pending","En attente");
			keybd = new Keypop();
			keybd.Add(txtAddr, Global.GetLang("ADDRESS","ADDRESSE"));
			keybd.Add(txtCity, Global.GetLang("CITY","VILLE"));
			keybd.Add(txtName, Global.GetLang("NAME","NOM"));
			keybd.Add(txtPostal, Global.GetLang("POSTAL","POSTAL"));
			keybd.Add(txtProv, Global.GetLang("PROVINCE","PROVINCE"));
		}

		private void frmDeliveryStop_Load(object sender, System.EventArgs e) {
			// DONE stays off unless an existing stop that is not completed already has at least
			// one package. For example, pkgs = 3 with a status other than "C" enables it.
			btnStop.Enabled = false;
			if (dailySeqno >= 0 && !insertFlag) {
				SqlStmt sql = new SqlStmt();
				// Matches the stop on the manifest date at midnight and on its daily sequence.
				sql.Execute("SELECT * FROM stop WHERE schdate = {ts '" + maniDate.ToString("yyyy-MM-dd") + " 00:00:00'} and dailyseq = " + dailySeqno.ToString());
				if (sql.Read()) {
					int pkgCount = sql.fetchInt("pkgs");
					lblPkg.Text = "PKG=" + pkgCount.ToString();
					stopkey = sql.fetchInt("stopkey");
					txtName.Text = sql.fetch("custname");
					txtAddr.Text = sql.fetch("address");
					txtCity.Text = sql.fetch("city");
					txtProv.Text = sql.fetch("prov");
					txtPostal.Text = sql.fetch("postal");
					// For a completed stop, stopkey -1 and the disabled search and package buttons
					// leave the record view-only on this form.
					if (sql.fetch("status") == "C") {
						stopkey = -1;
						lblStatus.Text = Global.GetLang("Completed","Termine");
						btnPackage.Enabled = false;
						btnSearch.Enabled = false;
					}
					else if (pkgCount > 0) {
						btnStop.Enabled = true;
					}
				} 
				sql.Close();
			}
		}

		private void btnSearch_Click(object sender, System.EventArgs e) {
			frmCustList frm = new frmCustList();
			// Seeds the customer search with the current name and fills the list before the dialog
			// is shown.
			frm.txtSearch.Text = txtName.Text ;
			frm.RefreshCust();
			// Only a Yes result copies the chosen customer's fields. The dialog is disposed either
			// way.
			if (frm.ShowDialog() == DialogResult.Yes) {
				SqlStmt sql = new SqlStmt();
				sql.Execute(string.Format("SELECT * FROM customer WHERE ndx = {0}",frm.selectedNdx));
				if (sql.Read()) {
					txtName.Text = sql.fetch("name");
					txtAddr.Text = sql.fetch("address");
					txtCity.Text = sql.fetch("city");
					txtProv.Text = sql.fetch("prov");
					txtPostal.Text = sql.fetch("postal");
				}
				sql.Close();
			}
			frm.Dispose();
			frm = null;
			Global.FormBringToFront(this);
		}

		private void btnStop_Click(object sender, System.EventArgs e) {
			// All four checks must pass: the stop exists, it is not new, it is not completed
			// (stopkey not -1), and CheckPostal returns false.
			if (dailySeqno >= 0 && !insertFlag && stopkey >= 0 && !Global.CheckPostal(txtPostal)) {
				if (Global.UpdateCustomer(txtName.Text,txtAddr.Text,txtCity.Text,txtProv.Text,txtPostal.Text)) {
					// Saves the stop with status "D" and passes the returned key to the summary.
					// The form then closes.
					stopkey = Global.UpdateStopRecord(maniDate,ref insertFlag,ref dailySeqno,txtName.Text,txtAddr.Text,txtCity.Text,
						txtProv.Text,txtPostal.Text,"D");
					frmStopSummary frm = new frmStopSummary();
					frm.stopkey = stopkey;
					frm.ShowDialog();
					frm.Dispose();
					frm = null;
					Global.FormBringToFront(this);
					Close();
				}
			}
		}

		private void btnPackage_Click(object sender, System.EventArgs e) {
			if (!Global.CheckPostal(txtPostal)) {
				if (Global.UpdateCustomer(txtName.Text,txtAddr.Text,txtCity.Text,txtProv.Text,txtPostal.Text)) {
					frmDeliveryList frm = new frmDeliveryList();
					frm.pickupFlag = false;
					// The stop is written before the package list opens so the list receives a
					// key. insertFlag and dailySeqno may be updated through ref.
					frm.stopkey = Global.UpdateStopRecord(maniDate,ref insertFlag,ref dailySeqno,txtName.Text,txtAddr.Text,txtCity.Text,
						txtProv.Text,txtPostal.Text,"D");
					frm.lblCust.Text = txtName.Text;
					DialogResult rc = frm.ShowDialog();
					// Read before Dispose, because the list may change its stopkey and the summary
					// below needs the new value.
					int newStopKey = frm.stopkey;
					frm.Dispose();
					frm = null;

					if (rc == DialogResult.Yes || rc == DialogResult.Retry) {
						// Re-do daily sequence no (in case a stop was deleted)
						
						SqlStmt sql, sql2;
						int x;

						sql = new SqlStmt();
						sql2 = new SqlStmt();
						sql.Execute("SELECT * FROM stop WHERE schdate = {ts '" + maniDate.ToString("yyyy-MM-dd") + " 00:00:00'} ORDER BY dailyseq");
						// x counts rows from 1 in dailyseq order, and any row out of step is
						// rewritten. For example, sequences 1,2,4 become 1,2,3 by updating only
						// the third row. sql2 issues the updates while sql is still reading.
						x = 1;
						while (sql.Read()) {
							if (x != sql.fetchInt("dailyseq")) {
								sql2.ExecuteNonQuery("UPDATE stop SET dailyseq = " + x.ToString() + " WHERE ndx = " + sql.fetchInt("ndx").ToString());
							}
							x++;
						}
						sql.Close();
						sql2.Close();
					}
					// A No result shows the summary for the key the list returned, provided the
					// postal check still passes.
					if (rc == DialogResult.No && !Global.CheckPostal(txtPostal)) {
						frmStopSummary frm2;
						frm2 = new frmStopSummary();
						frm2.stopkey = newStopKey;
						frm2.ShowDialog();
						frm2.Dispose();
						frm2 = null;
					}
					Global.FormBringToFront(this);
					// Reached on every path after a successful UpdateCustomer. Setting the result
					// closes a modally shown form.
					DialogResult = DialogResult.OK;
				}
			}
		}

		/// <summary>
		/// Shared by the name, address and city boxes.
		/// </summary>
		private void txtName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			Global.AlphaNumOnly(e);
		}

		private void txtProv_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			Global.AlphaOnly(e);
		}

		private void txtPostal_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			Global.PostalEntry(e);
		}

		/// <summary>
		/// Shared KeyUp handler for all five text boxes.
		/// </summary>
		private void txt_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			Global.TextBoxToUpper((TextBox)sender);
		}

		private void btnExit_Click(object sender, System.EventArgs e) {
			Close(); 
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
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
			this.btnSearch = new System.Windows.Forms.Button();
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new NorleRio.MyTextBox();
			this.lblAddr = new System.Windows.Forms.Label();
			this.txtAddr = new NorleRio.MyTextBox();
			this.lblCity = new System.Windows.Forms.Label();
			this.txtCity = new NorleRio.MyTextBox();
			this.lblProv = new System.Windows.Forms.Label();
			this.lblPostal = new System.Windows.Forms.Label();
			this.txtPostal = new NorleRio.MyTextBox();
			this.lblStat = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.lblPkg = new System.Windows.Forms.Label();
			this.btnStop = new System.Windows.Forms.Button();
			this.btnPackage = new System.Windows.Forms.Button();
			this.txtProv = new NorleRio.MyTextBox();
			this.btnExit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblDelivery
			// 
			this.lblDelivery.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblDelivery.Location = new System.Drawing.Point(8, 8);
			this.lblDelivery.Name = "lblDelivery";
			this.lblDelivery.Size = new System.Drawing.Size(136, 20);
			this.lblDelivery.Text = "DELIVERY STOP";
			// 
			// btnSearch
			// 
			this.btnSearch.Location = new System.Drawing.Point(88, 28);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(72, 20);
			this.btnSearch.TabIndex = 1;
			this.btnSearch.Text = "SEARCH";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(6, 56);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(52, 20);
			this.lblName.Text = "NAME";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(60, 56);
			this.txtName.MaxLength = 25;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(168, 21);
			this.txtName.TabIndex = 2;
			this.txtName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName_KeyPress);
			this.txtName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
			// 
			// lblAddr
			// 
			this.lblAddr.Location = new System.Drawing.Point(6, 88);
			this.lblAddr.Name = "lblAddr";
			this.lblAddr.Size = new System.Drawing.Size(52, 20);
			this.lblAddr.Text = "ADDR";
			// 
			// txtAddr
			// 
			this.txtAddr.Location = new System.Drawing.Point(60, 88);
			this.txtAddr.MaxLength = 30;
			this.txtAddr.Name = "txtAddr";
			this.txtAddr.Size = new System.Drawing.Size(168, 21);
			this.txtAddr.TabIndex = 3;
			this.txtAddr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName_KeyPress);
			this.txtAddr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
			// 
			// lblCity
			// 
			this.lblCity.Location = new System.Drawing.Point(6, 120);
			this.lblCity.Name = "lblCity";
			this.lblCity.Size = new System.Drawing.Size(52, 20);
			this.lblCity.Text = "CITY";
			// 
			// txtCity
			// 
			this.txtCity.Location = new System.Drawing.Point(60, 120);
			this.txtCity.MaxLength = 30;
			this.txtCity.Name = "txtCity";
			this.txtCity.Size = new System.Drawing.Size(168, 21);
			this.txtCity.TabIndex = 4;
			this.txtCity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName_KeyPress);
			this.txtCity.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
			// 
			// lblProv
			// 
			this.lblProv.Location = new System.Drawing.Point(6, 152);
			this.lblProv.Name = "lblProv";
			this.lblProv.Size = new System.Drawing.Size(52, 20);
			this.lblProv.Text = "PROV";
			// 
			// lblPostal
			// 
			this.lblPostal.Location = new System.Drawing.Point(6, 184);
			this.lblPostal.Name = "lblPostal";
			this.lblPostal.Size = new System.Drawing.Size(52, 20);
			this.lblPostal.Text = "POSTAL";
			// 
			// txtPostal
			// 
			this.txtPostal.Location = new System.Drawing.Point(60, 184);
			this.txtPostal.MaxLength = 6;
			this.txtPostal.Name = "txtPostal";
			this.txtPostal.Size = new System.Drawing.Size(92, 21);
			this.txtPostal.TabIndex = 6;
			this.txtPostal.Tag = "1";
			this.txtPostal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPostal_KeyPress);
			this.txtPostal.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
			// 
			// lblStat
			// 
			this.lblStat.Location = new System.Drawing.Point(6, 214);
			this.lblStat.Name = "lblStat";
			this.lblStat.Size = new System.Drawing.Size(52, 20);
			this.lblStat.Text = "STATUS";
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(62, 214);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(104, 20);
			this.lblStatus.Text = "Completed";
			// 
			// lblPkg
			// 
			this.lblPkg.Location = new System.Drawing.Point(172, 214);
			this.lblPkg.Name = "lblPkg";
			this.lblPkg.Size = new System.Drawing.Size(60, 20);
			this.lblPkg.Text = "PKG=0";
			// 
			// btnStop
			// 
			this.btnStop.Location = new System.Drawing.Point(14, 238);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(72, 20);
			this.btnStop.TabIndex = 7;
			this.btnStop.Text = "DONE";
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// btnPackage
			// 
			this.btnPackage.Location = new System.Drawing.Point(155, 238);
			this.btnPackage.Name = "btnPackage";
			this.btnPackage.Size = new System.Drawing.Size(72, 20);
			this.btnPackage.TabIndex = 8;
			this.btnPackage.Text = "ADD PKG";
			this.btnPackage.Click += new System.EventHandler(this.btnPackage_Click);
			// 
			// txtProv
			// 
			this.txtProv.Location = new System.Drawing.Point(60, 152);
			this.txtProv.MaxLength = 2;
			this.txtProv.Name = "txtProv";
			this.txtProv.Size = new System.Drawing.Size(80, 21);
			this.txtProv.TabIndex = 5;
			this.txtProv.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtProv_KeyPress);
			this.txtProv.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(185, 0);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(55, 20);
			this.btnExit.TabIndex = 18;
			this.btnExit.Text = "Exit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// frmDeliveryStop
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.txtProv);
			this.Controls.Add(this.btnPackage);
			this.Controls.Add(this.btnStop);
			this.Controls.Add(this.lblPkg);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.lblStat);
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
			this.Controls.Add(this.lblDelivery);
			this.Menu = this.mainMenu1;
			this.Name = "frmDeliveryStop";
			this.Text = "DALSALOR TPD";
			this.Load += new System.EventHandler(this.frmDeliveryStop_Load);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
