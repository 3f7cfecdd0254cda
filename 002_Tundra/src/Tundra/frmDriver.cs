/*
 * A settings dialog that copies the stored values in MyAppSettings.Default into its controls on
 * load, checks them, and writes them back when OK is pressed or before commissioning. Most fields
 * start disabled and open up only when the device is not yet commissioned or after the unlock
 * password is entered. Commissioning first saves the settings through SaveParams. It then sends
 * the location code and device details to a web service, trying up to twice. On success it stores
 * the returned key and marks the device as commissioned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorleRio;
using OpenNETCF.Net;

namespace Tundra
{
	public class frmDriver : System.Windows.Forms.Form
	{
		/// <summary>
		/// Assigned only inside SetupConnectionManager.
		/// </summary>
		ConnectionManager connMgr;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabSettings;
		private System.Windows.Forms.CheckBox chkProvRequired;
		private System.Windows.Forms.ComboBox cboPostal;
		private System.Windows.Forms.Label lblRegion;
		private System.Windows.Forms.TabPage tabComms;
		private MyTextBox txtLoopId;
		private System.Windows.Forms.Label lblLoopId;
		private MyTextBox txtContract;
		private System.Windows.Forms.Label lblContract;
		private MyTextBox txtEODURL;
		private System.Windows.Forms.Label lblEODURL;
		private System.Windows.Forms.ComboBox cboConnection;
		private System.Windows.Forms.Label lblConnection;
		private System.Windows.Forms.Label lblCurrency;
		private MyTextBox txtCurrency;
		private System.Windows.Forms.ComboBox cboLanguage;
		private System.Windows.Forms.Label lblLanguage;
		private MyTextBox txtCountry;
		private System.Windows.Forms.Label lblCountry;
		private System.Windows.Forms.Button btnUnlock;
		private System.Windows.Forms.CheckBox chkGPRS;
		private System.Windows.Forms.Label lblGPRS;
		private MyTextBox txtRetention;
		private System.Windows.Forms.Label lblRetention;
		private System.Windows.Forms.Label lblCommissionID;
		private System.Windows.Forms.Label lblSerialNum;
		private System.Windows.Forms.Label lblTODId;
		private System.Windows.Forms.Label lblLocName;
		private System.Windows.Forms.Label lblLocation;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblBUILD;
		private System.Windows.Forms.Label lblHHModel;
		private System.Windows.Forms.Label lblModel;
		private System.Windows.Forms.Label lblScannerInfo;
		private System.Windows.Forms.Label lblOSVersion;
		private System.Windows.Forms.Label lblOS;
		private System.Windows.Forms.Label lblSerial;
		private System.ComponentModel.IContainer components;
		Keypop keybd;
        public System.Windows.Forms.Button btnCommission;

		public frmDriver()
		{
			InitializeComponent();
			// Passes the French text for the Cancel button to Global.TransDialog.
			Global.TransDialog(new  Global.LangTrans[] {
				new Global.LangTrans (btnCancel, "Annuler")
			  });
			// Registers each editable text box with Keypop, together with the prompt chosen by
			// Global.GetLang.
			keybd = new Keypop();
			keybd.Add(txtLoopId, Global.GetLang("LOOP ID","BOUCLE"));
			keybd.Add(txtContract, Global.GetLang("CONTRACT ID","CONTRACT ID"));
			keybd.Add(txtRetention, Global.GetLang("RETENTION DAYS","RETENTION/JOURS"));
			keybd.Add(txtCurrency, Global.GetLang("CURRENCY","CURRENCY"));
			keybd.Add(txtCountry, Global.GetLang("COUNTRY","COUNTRY"));
		}

        /// <summary>
        /// Clears cboConnection, then adds the Description of each destination that
        /// ConnectionManager.EnumDestinations returns, in the order they are enumerated.
        /// </summary>
        private void SetupConnectionManager()
        {
            connMgr = new ConnectionManager();

            // access my EnumDestinations using the static class
            DestinationInfoCollection destinations = connMgr.EnumDestinations();

            cboConnection.Items.Clear();
            for (int i = 0; i < destinations.Count; i++)
            {
                // add the destination description to the list
                cboConnection.Items.Add(destinations[i].Description);
            }
        }

		private void frmDriver_Load(object sender, System.EventArgs e)
		{
			// The item order in both combo boxes must match the enum values. SelectedIndex is cast
			// to and from Global.PostalRegions and Global.LanguageCodes, so a stored PostalRegion
			// of 2 selects "NUM5".
			cboPostal.Items.Clear();
			cboPostal.Items.Add("CANADA");
			cboPostal.Items.Add("NUM4");
			cboPostal.Items.Add("NUM5");
			cboPostal.Items.Add("OPTIONAL 0-6");

			cboLanguage.Items.Clear();
			cboLanguage.Items.Add("ENGLISH");
			cboLanguage.Items.Add("FRENCH");

            txtContract.Text = MyAppSettings.Default.Contract;
			txtLoopId.Text = MyAppSettings.Default.LoopId;  
			txtCountry.Text = MyAppSettings.Default.CountryCode; 
			txtCurrency.Text = MyAppSettings.Default.Currency;
			cboPostal.SelectedIndex = (int)MyAppSettings.Default.PostalRegion;
			chkProvRequired.Checked =  MyAppSettings.Default.ProvRequired;      
			cboLanguage.SelectedIndex = (int)MyAppSettings.Default.LanguageCode; 
			txtRetention.Text = MyAppSettings.Default.Retention.ToString();
			chkGPRS.Checked =  MyAppSettings.Default.GPRSEnabled;

            // On an uncommissioned device the Commission button is shown and every field is
            // enabled. On a commissioned device the fields keep their disabled state from
            // InitializeComponent until the dialog is unlocked.
            btnCommission.Visible = !MyAppSettings.Default.Commissioned;   
            if(!MyAppSettings.Default.Commissioned)
            {
                EnableControls(true);
            }

            // communications
            lblLocName.Text = MyAppSettings.Default.Contract;
            // Only the first six characters of the key are shown. A non-empty key shorter than six
            // characters makes Substring throw.
            if (MyAppSettings.Default.TODKey != "")
            {
                lblCommissionID.Text = MyAppSettings.Default.TODKey.Substring(0, 6) + "***";
            }
            lblSerialNum.Text = Global.GetRegDeviceID();
            lblOSVersion .Text = System.Environment.OSVersion.Version.ToString();
            lblHHModel.Text = DbFunc.GetOEMInfo();
            lblVersion.Text = (System.Reflection.Assembly.GetExecutingAssembly().GetName().Version).ToString();
        }

		/// <summary>
		/// Runs the checks in order and stops at the first failure, playing the error sound,
		/// showing a message and returning false before any setting is written. Only when every
		/// check passes are all values stored and saved.
		/// </summary>
		private bool SaveParams()
		{
            // trim spaces from fields
            txtContract.Text = txtContract.Text.Trim();
            if (txtContract.Text.Length < 2)
            {
                Global.PlayAlarm(Global.SoundTypes.ERROR);
                MessageBox.Show(Global.GetLang("Invalid Location", "Invalid Location"));
                return false;
            }

            // The Loop ID must be exactly 3 characters after trimming. For example, "A1 " trims to
            // "A1", which has length 2 and is rejected.
            if (txtLoopId.Text.Trim().Length != 3)
            {
                Global.PlayAlarm(Global.SoundTypes.ERROR);
                MessageBox.Show(Global.GetLang("Invalid Loop ID", "Boucle invalide"));
                return false;
            }

            // trim spaces from fields
            txtCountry.Text = txtCountry.Text.Trim();
            // With MaxLength set to 2, this check means the country code must be exactly 2
            // letters.
            if (txtCountry.Text.Length < 2)
            {
                Global.PlayAlarm(Global.SoundTypes.ERROR);
                MessageBox.Show(Global.GetLang("Invalid Country Code", "Invalid Country Code"));
                return false;
            }

            // validate currency 
            bool blnValid = false;
            int idx;
            // Requires an exact, case-sensitive match between the untrimmed text and an entry in
            // Global.CurrencyTypes. Empty or blank text leaves blnValid false. txt_KeyUp
            // upper-cases the box as the user types.
            if (txtCurrency.Text.Trim().Length > 0)
            {
                for (idx = 0; idx < Global.CurrencyTypes.Length; idx++)
                {
                    if (Global.CurrencyTypes[idx] == txtCurrency.Text)
                    {
                        blnValid = true;
                        break;
                    }
                }
            }
            if (!blnValid)
            {
                Global.PlayAlarm(Global.SoundTypes.ERROR);
                MessageBox.Show("Invalid Currency");
                return false;
            }

            // validate retention days
            int iRetention = 0;
            try
            {
                // Any text that parses as an Int32 is accepted, so "30" becomes 30. Empty or
                // non-numeric text throws and is reported as an invalid retention.
                iRetention = Convert.ToInt32(txtRetention.Text);
            }
            catch
            {
                Global.PlayAlarm(Global.SoundTypes.ERROR);
                MessageBox.Show("Invalid Retention");
                return false;
            }

            MyAppSettings.Default.CountryCode = txtCountry.Text;
            MyAppSettings.Default.Contract = txtContract.Text;
			MyAppSettings.Default.LoopId = txtLoopId.Text.Trim(); 
			MyAppSettings.Default.Currency = txtCurrency.Text;
			MyAppSettings.Default.ProvRequired = chkProvRequired.Checked;
            MyAppSettings.Default.Retention = iRetention;
			MyAppSettings.Default.GPRSEnabled = chkGPRS.Checked;
			
			// The selected indexes are stored as enum values, which relies on the item order set
			// in frmDriver_Load.
			MyAppSettings.Default.PostalRegion = (Global.PostalRegions)cboPostal.SelectedIndex;
			MyAppSettings.Default.LanguageCode = (Global.LanguageCodes)cboLanguage.SelectedIndex;
			
            MyAppSettings.Default.Save();
            return true;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
 			// DialogResult is set only when the save succeeds, so the dialog stays open after a
 			// validation error. Cancel closes it through the DialogResult of btnCancel.
 			if(SaveParams())
				this.DialogResult = DialogResult.OK;			
		}

		/// <summary>
		/// Wired to the contract and Loop ID boxes. The Alpha handler below is wired to the country
		/// and currency boxes.
		/// </summary>
		private void txt_AlphaNum_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
            Global.AlphaNumOnly(e);
		}

		private void txt_Alpha_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			Global.AlphaOnly(e);
		}

		/// <summary>
		/// Upper-cases the box after every key release, which keeps the currency text in the same
		/// case as the list it is matched against.
		/// </summary>
		private void txt_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			Global.TextBoxToUpper((TextBox)sender);
		}

		/// <summary>
		/// Switches the editable fields as a group and gives btnUnlock the opposite state.
		/// txtLoopId is not in this group and stays enabled. btnCommission changes only while the
		/// device is uncommissioned.
		/// </summary>
		private void EnableControls(bool en)
		{
			txtRetention.Enabled = en;
			txtContract.Enabled = en;
			txtCountry.Enabled = en;
			txtCurrency.Enabled = en;
			cboPostal.Enabled = en;
			chkProvRequired.Enabled = en;
			chkGPRS.Enabled = en;
			cboLanguage.Enabled = en;
            if (!MyAppSettings.Default.Commissioned)
            {
                btnCommission.Enabled = en;
            }
			btnUnlock.Enabled = !en;
		}

		private void btnUnlock_Click(object sender, System.EventArgs e)
		{
			bool blnOK = false;
			frmPassword frm = new frmPassword();
			if(frm.ShowDialog() == DialogResult.OK)
			{
				// The entered password is upper-cased before the comparison, so the check ignores
				// case. A cancelled dialog or a wrong word leaves blnOK false and locks the fields
				// again.
				if(frm.txtPassword.Text.ToUpper() == "GLOBAL")
				{
                    blnOK = true;
				}
			}
			// The password form is disposed only after its text has been read.
			frm.Dispose();	
			frm = null;
			EnableControls(blnOK);
			Global.FormBringToFront(this);
		}

        private void btnCommission_Click(object sender, System.EventArgs e)
        {
            // The settings are saved first, so the location code sent with the request is the one
            // just checked and stored.
            if (!SaveParams())
            {
                return;
            }
            // The button stays disabled while the request runs. The end of this method enables it
            // again only if it is still visible.
            btnCommission.Enabled = false;
            Global.webService.RaiseGPRSConnection(); // make sure GPRS is up
            WebTODReference.TODService tws = new WebTODReference.TODService();
            string strError = "";
            WebTODReference.CommissionResponse response = null;
            // Makes at most two attempts and stops at the first non-null response. An exception
            // leaves response null and sets strError.
            for (int iCnt = 0; iCnt < 2; iCnt++)
            {
                strError = "";
                try
                {
                    WebTODReference.CommissionRequest req = new WebTODReference.CommissionRequest();
                    req.appAbbr = "TPD";
                    req.key = "YOUR-COMMISSION-KEY";
                    req.locCode = txtContract.Text.Trim();
                    req.model = DbFunc.GetOEMInfo();
                    req.os = System.Environment.OSVersion.Version.ToString();
                    req.serialNum = Global.GetRegDeviceID();
                    response = Global.webTODService.Commission(req);
                }
                catch (Exception exp)
                {
                    strError = "Exception! " + exp.Message;
                    strError = "Web Exception! Check network connection.";
                }
                // if served we're good
                if (response != null)
                {
                    break; // from for loop
                }
            }
            // An error message appears only when both attempts ended with an exception.
            if (response == null && strError != "")
            {
                MessageBox.Show(strError);
            }
            if (response != null)
            {
                // On success the returned key is saved and the device is marked as commissioned.
                // The key is shown masked, the button is hidden and CheckForUpdate(true) is
                // called. On failure the service's reason is shown.
                if (response.success)
                {
                    MyAppSettings.Default.TODKey = response.key;
                    MyAppSettings.Default.Commissioned = true;
                    MyAppSettings.Default.Save();
                    lblCommissionID.Text = MyAppSettings.Default.TODKey.Substring(0, 6) + "***";
                    btnCommission.Visible = false;
                    Global.CheckForUpdate(true);
                }
                else 
                {
                    MessageBox.Show("Error! " + response.error.reason);
                }
            }
            // exited, re-enable if not disabled permanently
            if (btnCommission.Visible)
            {
                btnCommission.Enabled = true;
            }
        }

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's component container before the base form cleans up.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds two tabs, an editable Settings tab and a read-only About tab. Most settings
		/// fields start disabled, and the connection and EOD URL controls start hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabSettings = new System.Windows.Forms.TabPage();
			this.btnCommission = new System.Windows.Forms.Button();
			this.chkGPRS = new System.Windows.Forms.CheckBox();
			this.lblGPRS = new System.Windows.Forms.Label();
			this.txtRetention = new NorleRio.MyTextBox();
			this.lblRetention = new System.Windows.Forms.Label();
			this.txtCountry = new NorleRio.MyTextBox();
			this.lblCountry = new System.Windows.Forms.Label();
			this.cboLanguage = new System.Windows.Forms.ComboBox();
			this.lblLanguage = new System.Windows.Forms.Label();
			this.lblCurrency = new System.Windows.Forms.Label();
			this.txtCurrency = new NorleRio.MyTextBox();
			this.txtLoopId = new NorleRio.MyTextBox();
			this.lblLoopId = new System.Windows.Forms.Label();
			this.txtContract = new NorleRio.MyTextBox();
			this.lblContract = new System.Windows.Forms.Label();
			this.chkProvRequired = new System.Windows.Forms.CheckBox();
			this.cboPostal = new System.Windows.Forms.ComboBox();
			this.lblRegion = new System.Windows.Forms.Label();
			this.tabComms = new System.Windows.Forms.TabPage();
			this.lblCommissionID = new System.Windows.Forms.Label();
			this.lblSerialNum = new System.Windows.Forms.Label();
			this.lblTODId = new System.Windows.Forms.Label();
			this.lblLocName = new System.Windows.Forms.Label();
			this.lblLocation = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblBUILD = new System.Windows.Forms.Label();
			this.lblHHModel = new System.Windows.Forms.Label();
			this.lblModel = new System.Windows.Forms.Label();
			this.lblScannerInfo = new System.Windows.Forms.Label();
			this.lblOSVersion = new System.Windows.Forms.Label();
			this.lblOS = new System.Windows.Forms.Label();
			this.lblSerial = new System.Windows.Forms.Label();
			this.txtEODURL = new NorleRio.MyTextBox();
			this.lblEODURL = new System.Windows.Forms.Label();
			this.cboConnection = new System.Windows.Forms.ComboBox();
			this.lblConnection = new System.Windows.Forms.Label();
			this.btnUnlock = new System.Windows.Forms.Button();
			this.tabControl.SuspendLayout();
			this.tabSettings.SuspendLayout();
			this.tabComms.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(94, 264);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(67, 24);
			this.btnOK.TabIndex = 50;
			this.btnOK.Text = "&Ok";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(167, 264);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(67, 24);
			this.btnCancel.TabIndex = 52;
			this.btnCancel.Text = "&Cancel";
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabSettings);
			this.tabControl.Controls.Add(this.tabComms);
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(240, 257);
			this.tabControl.TabIndex = 53;
			// 
			// tabSettings
			// 
			this.tabSettings.Controls.Add(this.btnCommission);
			this.tabSettings.Controls.Add(this.chkGPRS);
			this.tabSettings.Controls.Add(this.lblGPRS);
			this.tabSettings.Controls.Add(this.txtRetention);
			this.tabSettings.Controls.Add(this.lblRetention);
			this.tabSettings.Controls.Add(this.txtCountry);
			this.tabSettings.Controls.Add(this.lblCountry);
			this.tabSettings.Controls.Add(this.cboLanguage);
			this.tabSettings.Controls.Add(this.lblLanguage);
			this.tabSettings.Controls.Add(this.lblCurrency);
			this.tabSettings.Controls.Add(this.txtCurrency);
			this.tabSettings.Controls.Add(this.txtLoopId);
			this.tabSettings.Controls.Add(this.lblLoopId);
			this.tabSettings.Controls.Add(this.txtContract);
			this.tabSettings.Controls.Add(this.lblContract);
			this.tabSettings.Controls.Add(this.chkProvRequired);
			this.tabSettings.Controls.Add(this.cboPostal);
			this.tabSettings.Controls.Add(this.lblRegion);
			this.tabSettings.Location = new System.Drawing.Point(0, 0);
			this.tabSettings.Name = "tabSettings";
			this.tabSettings.Size = new System.Drawing.Size(240, 234);
			this.tabSettings.Text = "Settings";
			// 
			// btnCommission
			// 
			this.btnCommission.Enabled = false;
			this.btnCommission.Location = new System.Drawing.Point(67, 209);
			this.btnCommission.Name = "btnCommission";
			this.btnCommission.Size = new System.Drawing.Size(100, 24);
			this.btnCommission.TabIndex = 64;
			this.btnCommission.Text = "Commission";
			this.btnCommission.Click += new System.EventHandler(this.btnCommission_Click);
			// 
			// chkGPRS
			// 
			this.chkGPRS.Enabled = false;
			this.chkGPRS.Location = new System.Drawing.Point(201, 185);
			this.chkGPRS.Name = "chkGPRS";
			this.chkGPRS.Size = new System.Drawing.Size(24, 20);
			this.chkGPRS.TabIndex = 55;
			// 
			// lblGPRS
			// 
			this.lblGPRS.Location = new System.Drawing.Point(159, 186);
			this.lblGPRS.Name = "lblGPRS";
			this.lblGPRS.Size = new System.Drawing.Size(41, 20);
			this.lblGPRS.Text = "GPRS";
			// 
			// txtRetention
			// 
			this.txtRetention.Enabled = false;
			this.txtRetention.Location = new System.Drawing.Point(88, 183);
			this.txtRetention.MaxLength = 3;
			this.txtRetention.Name = "txtRetention";
			this.txtRetention.Size = new System.Drawing.Size(44, 21);
			this.txtRetention.TabIndex = 52;
			// 
			// lblRetention
			// 
			this.lblRetention.Location = new System.Drawing.Point(8, 183);
			this.lblRetention.Name = "lblRetention";
			this.lblRetention.Size = new System.Drawing.Size(72, 20);
			this.lblRetention.Text = "RETENTION";
			// 
			// txtCountry
			// 
			this.txtCountry.Enabled = false;
			this.txtCountry.Location = new System.Drawing.Point(88, 58);
			this.txtCountry.MaxLength = 2;
			this.txtCountry.Name = "txtCountry";
			this.txtCountry.Size = new System.Drawing.Size(44, 21);
			this.txtCountry.TabIndex = 10;
			this.txtCountry.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
			this.txtCountry.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_Alpha_KeyPress);
			// 
			// lblCountry
			// 
			this.lblCountry.Location = new System.Drawing.Point(8, 58);
			this.lblCountry.Name = "lblCountry";
			this.lblCountry.Size = new System.Drawing.Size(72, 20);
			this.lblCountry.Text = "COUNTRY";
			// 
			// cboLanguage
			// 
			this.cboLanguage.Enabled = false;
			this.cboLanguage.Location = new System.Drawing.Point(88, 157);
			this.cboLanguage.Name = "cboLanguage";
			this.cboLanguage.Size = new System.Drawing.Size(144, 22);
			this.cboLanguage.TabIndex = 30;
			// 
			// lblLanguage
			// 
			this.lblLanguage.Location = new System.Drawing.Point(8, 159);
			this.lblLanguage.Name = "lblLanguage";
			this.lblLanguage.Size = new System.Drawing.Size(68, 20);
			this.lblLanguage.Text = "LANGUAGE";
			// 
			// lblCurrency
			// 
			this.lblCurrency.Location = new System.Drawing.Point(7, 84);
			this.lblCurrency.Name = "lblCurrency";
			this.lblCurrency.Size = new System.Drawing.Size(72, 20);
			this.lblCurrency.Text = "CURRENCY";
			// 
			// txtCurrency
			// 
			this.txtCurrency.Enabled = false;
			this.txtCurrency.Location = new System.Drawing.Point(88, 84);
			this.txtCurrency.MaxLength = 3;
			this.txtCurrency.Name = "txtCurrency";
			this.txtCurrency.Size = new System.Drawing.Size(44, 21);
			this.txtCurrency.TabIndex = 15;
			this.txtCurrency.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
			this.txtCurrency.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_Alpha_KeyPress);
			// 
			// txtLoopId
			// 
			this.txtLoopId.Location = new System.Drawing.Point(88, 32);
			this.txtLoopId.MaxLength = 3;
			this.txtLoopId.Name = "txtLoopId";
			this.txtLoopId.Size = new System.Drawing.Size(44, 21);
			this.txtLoopId.TabIndex = 5;
			this.txtLoopId.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
			this.txtLoopId.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_AlphaNum_KeyPress);
			// 
			// lblLoopId
			// 
			this.lblLoopId.Location = new System.Drawing.Point(7, 32);
			this.lblLoopId.Name = "lblLoopId";
			this.lblLoopId.Size = new System.Drawing.Size(72, 20);
			this.lblLoopId.Text = "LOOP ID";
			// 
			// txtContract
			// 
			this.txtContract.Enabled = false;
			this.txtContract.Location = new System.Drawing.Point(88, 6);
			this.txtContract.MaxLength = 7;
			this.txtContract.Name = "txtContract";
			this.txtContract.Size = new System.Drawing.Size(108, 21);
			this.txtContract.TabIndex = 1;
			this.txtContract.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
			this.txtContract.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_AlphaNum_KeyPress);
			// 
			// lblContract
			// 
			this.lblContract.Location = new System.Drawing.Point(8, 6);
			this.lblContract.Name = "lblContract";
			this.lblContract.Size = new System.Drawing.Size(72, 20);
			this.lblContract.Text = "LOCATION";
			// 
			// chkProvRequired
			// 
			this.chkProvRequired.Enabled = false;
			this.chkProvRequired.Location = new System.Drawing.Point(8, 133);
			this.chkProvRequired.Name = "chkProvRequired";
			this.chkProvRequired.Size = new System.Drawing.Size(224, 20);
			this.chkProvRequired.TabIndex = 25;
			this.chkProvRequired.Text = "Province/State Mandatory?";
			// 
			// cboPostal
			// 
			this.cboPostal.Enabled = false;
			this.cboPostal.Location = new System.Drawing.Point(88, 110);
			this.cboPostal.Name = "cboPostal";
			this.cboPostal.Size = new System.Drawing.Size(144, 22);
			this.cboPostal.TabIndex = 20;
			// 
			// lblRegion
			// 
			this.lblRegion.Location = new System.Drawing.Point(7, 110);
			this.lblRegion.Name = "lblRegion";
			this.lblRegion.Size = new System.Drawing.Size(68, 20);
			this.lblRegion.Text = "POSTAL";
			// 
			// tabComms
			// 
			this.tabComms.Controls.Add(this.lblCommissionID);
			this.tabComms.Controls.Add(this.lblSerialNum);
			this.tabComms.Controls.Add(this.lblTODId);
			this.tabComms.Controls.Add(this.lblLocName);
			this.tabComms.Controls.Add(this.lblLocation);
			this.tabComms.Controls.Add(this.lblVersion);
			this.tabComms.Controls.Add(this.lblBUILD);
			this.tabComms.Controls.Add(this.lblHHModel);
			this.tabComms.Controls.Add(this.lblModel);
			this.tabComms.Controls.Add(this.lblScannerInfo);
			this.tabComms.Controls.Add(this.lblOSVersion);
			this.tabComms.Controls.Add(this.lblOS);
			this.tabComms.Controls.Add(this.lblSerial);
			this.tabComms.Controls.Add(this.txtEODURL);
			this.tabComms.Controls.Add(this.lblEODURL);
			this.tabComms.Controls.Add(this.cboConnection);
			this.tabComms.Controls.Add(this.lblConnection);
			this.tabComms.Location = new System.Drawing.Point(0, 0);
			this.tabComms.Name = "tabComms";
			this.tabComms.Size = new System.Drawing.Size(240, 234);
			this.tabComms.Text = "About";
			// 
			// lblCommissionID
			// 
			this.lblCommissionID.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lblCommissionID.Location = new System.Drawing.Point(107, 70);
			this.lblCommissionID.Name = "lblCommissionID";
			this.lblCommissionID.Size = new System.Drawing.Size(128, 17);
			// 
			// lblSerialNum
			// 
			this.lblSerialNum.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lblSerialNum.Location = new System.Drawing.Point(107, 95);
			this.lblSerialNum.Name = "lblSerialNum";
			this.lblSerialNum.Size = new System.Drawing.Size(128, 17);
			// 
			// lblTODId
			// 
			this.lblTODId.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.lblTODId.Location = new System.Drawing.Point(6, 70);
			this.lblTODId.Name = "lblTODId";
			this.lblTODId.Size = new System.Drawing.Size(100, 17);
			this.lblTODId.Text = "Key";
			// 
			// lblLocName
			// 
			this.lblLocName.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lblLocName.Location = new System.Drawing.Point(107, 45);
			this.lblLocName.Name = "lblLocName";
			this.lblLocName.Size = new System.Drawing.Size(128, 17);
			// 
			// lblLocation
			// 
			this.lblLocation.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.lblLocation.Location = new System.Drawing.Point(6, 45);
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Size = new System.Drawing.Size(100, 17);
			this.lblLocation.Text = "Location Name";
			// 
			// lblVersion
			// 
			this.lblVersion.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lblVersion.Location = new System.Drawing.Point(107, 170);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(128, 17);
			// 
			// lblBUILD
			// 
			this.lblBUILD.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.lblBUILD.Location = new System.Drawing.Point(6, 170);
			this.lblBUILD.Name = "lblBUILD";
			this.lblBUILD.Size = new System.Drawing.Size(100, 17);
			this.lblBUILD.Text = "Software Build";
			// 
			// lblHHModel
			// 
			this.lblHHModel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lblHHModel.Location = new System.Drawing.Point(107, 145);
			this.lblHHModel.Name = "lblHHModel";
			this.lblHHModel.Size = new System.Drawing.Size(128, 17);
			// 
			// lblModel
			// 
			this.lblModel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.lblModel.Location = new System.Drawing.Point(6, 145);
			this.lblModel.Name = "lblModel";
			this.lblModel.Size = new System.Drawing.Size(100, 17);
			this.lblModel.Text = "Make/Model";
			// 
			// lblScannerInfo
			// 
			this.lblScannerInfo.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.lblScannerInfo.Location = new System.Drawing.Point(5, 10);
			this.lblScannerInfo.Name = "lblScannerInfo";
			this.lblScannerInfo.Size = new System.Drawing.Size(200, 20);
			this.lblScannerInfo.Text = "Configuration";
			// 
			// lblOSVersion
			// 
			this.lblOSVersion.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lblOSVersion.Location = new System.Drawing.Point(107, 120);
			this.lblOSVersion.Name = "lblOSVersion";
			this.lblOSVersion.Size = new System.Drawing.Size(128, 17);
			// 
			// lblOS
			// 
			this.lblOS.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.lblOS.Location = new System.Drawing.Point(6, 120);
			this.lblOS.Name = "lblOS";
			this.lblOS.Size = new System.Drawing.Size(100, 17);
			this.lblOS.Text = "O/S Version";
			// 
			// lblSerial
			// 
			this.lblSerial.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.lblSerial.Location = new System.Drawing.Point(6, 95);
			this.lblSerial.Name = "lblSerial";
			this.lblSerial.Size = new System.Drawing.Size(100, 17);
			this.lblSerial.Text = "Serial Number";
			// 
			// txtEODURL
			// 
			this.txtEODURL.Enabled = false;
			this.txtEODURL.Location = new System.Drawing.Point(82, 3);
			this.txtEODURL.MaxLength = 80;
			this.txtEODURL.Name = "txtEODURL";
			this.txtEODURL.Size = new System.Drawing.Size(158, 21);
			this.txtEODURL.TabIndex = 35;
			this.txtEODURL.Visible = false;
			// 
			// lblEODURL
			// 
			this.lblEODURL.Location = new System.Drawing.Point(74, 0);
			this.lblEODURL.Name = "lblEODURL";
			this.lblEODURL.Size = new System.Drawing.Size(68, 20);
			this.lblEODURL.Text = "EOD URL";
			this.lblEODURL.Visible = false;
			// 
			// cboConnection
			// 
			this.cboConnection.Enabled = false;
			this.cboConnection.Location = new System.Drawing.Point(88, -1);
			this.cboConnection.Name = "cboConnection";
			this.cboConnection.Size = new System.Drawing.Size(144, 22);
			this.cboConnection.TabIndex = 30;
			this.cboConnection.Visible = false;
			// 
			// lblConnection
			// 
			this.lblConnection.Location = new System.Drawing.Point(8, -1);
			this.lblConnection.Name = "lblConnection";
			this.lblConnection.Size = new System.Drawing.Size(80, 20);
			this.lblConnection.Text = "CONNECTION";
			this.lblConnection.Visible = false;
			// 
			// btnUnlock
			// 
			this.btnUnlock.Location = new System.Drawing.Point(7, 264);
			this.btnUnlock.Name = "btnUnlock";
			this.btnUnlock.Size = new System.Drawing.Size(67, 24);
			this.btnUnlock.TabIndex = 58;
			this.btnUnlock.Text = "Unlock";
			this.btnUnlock.Click += new System.EventHandler(this.btnUnlock_Click);
			// 
			// frmDriver
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.ControlBox = false;
			this.Controls.Add(this.btnUnlock);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.MinimizeBox = false;
			this.Name = "frmDriver";
			this.Text = "Contoso TPD";
			this.Load += new System.EventHandler(this.frmDriver_Load);
			this.tabControl.ResumeLayout(false);
			this.tabSettings.ResumeLayout(false);
			this.tabComms.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
