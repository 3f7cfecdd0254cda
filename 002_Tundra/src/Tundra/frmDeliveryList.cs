/*
 * Lists and edits the packages of one stop, serving both deliveries and pickups depending on
 * pickupFlag; stopkey must be set before Load, because RefreshList queries by it. Barcode scans
 * and keyed entries both go through ProcessScan. It validates the checksum, rejects duplicates for
 * the stop, works out the shipper account and any COD amount, stores the package, and then
 * rebuilds the list from the packages table. The reader is armed only while the form is active and
 * is shut down on closing. The DialogResult chosen by DONE or STOP tells the caller whether the
 * stop was deleted for having no packages left.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tundra
{
	public class frmDeliveryList : System.Windows.Forms.Form
	{
		private NorleRio.BarCode bc = new NorleRio.BarCode();
		public int stopkey;
		/// <summary>
		/// Shown in lblPkg. RefreshList recounts it from the database, so the increment in
		/// ProcessScan is immediately replaced by the stored count.
		/// </summary>
		private int pkgcnt;
		/// <summary>
		/// Prefills the account dialog for the next scan that is not 18 characters long.
		/// </summary>
		private string lastAccount = "";
		public bool pickupFlag;
		
		private System.Windows.Forms.Label lblPkg;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView listView;
		private System.Windows.Forms.Button btnKey;
		private System.Windows.Forms.Button btnDone;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		public System.Windows.Forms.Label lblCust;
		private System.Windows.Forms.Button btnStop;

		// This form is the base for both delivery and pickups
		public System.Windows.Forms.Label lblDelivery;

		public frmDeliveryList()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Global.TransDialog(new Global.LangTrans[] {
				new Global.LangTrans(this.lblDelivery, "COLIS FOR LIVR")
			});

			listView.FullRowSelect = true;
			bc.InitReader(new EventHandler(BarcodeRead));
		}

		/// <summary>
		/// A new read is requested only after a successful one; otherwise reading resumes when
		/// Activated fires again.
		/// </summary>
		private void BarcodeRead(Object sender, EventArgs evh)
		{
			Symbol.Barcode.ReaderData rd = bc.MyReader.GetNextReaderData();
			if(rd.Result == Symbol.Results.SUCCESS)
			{
				ProcessScan(rd.Text);
				// enable next scanning
				bc.StartRead(new EventHandler(BarcodeRead));
			}
		}



		private void frmDeliveryList_Load(object sender, System.EventArgs e)
		{
			RefreshList();
		}

		private void ProcessScan(string scanStr)
		{
			if(Global.UPSCheckSum(scanStr) == false)
			{
				Global.PlayAlarm(Global.SoundTypes.ERROR);
				MessageBox.Show(Global.GetLang("Please Re-Scan BarCode", "Veuillez scanner encore"), 
					Global.GetLang("Invalid Barcode", "No de suivi invalide"));
				Global.FormBringToFront(this);
				return;
			}

			NorleRio.SqlStmt ss = new NorleRio.SqlStmt();
			// A nonzero count for this scan string on this stop means it is already recorded, so
			// the scan is rejected before anything is written.
			if(Global.GetPackageCount(ss, stopkey, true, scanStr) > 0)
			{
				Global.PlayAlarm(Global.SoundTypes.ERROR);
				MessageBox.Show(Global.GetLang("Duplicate tracking number", "No de suivi en double"), 
					Global.GetLang("Scan Error", "Erreur de Scan"));
				ss.Close();
				Global.FormBringToFront(this);
				return;
			}

			Global.PlayAlarm(Global.SoundTypes.SUCCESS);
			double codAmt = 0;
			string account;
			// For 18-character numbers, the account is characters 2 to 7 and the service is
			// characters 8 and 9. For example, "1Z12345E0312345678" gives account "12345E" and
			// service "03".
			if(scanStr.Length == 18)
			{
				account = scanStr.Substring(2, 6);
				if(pickupFlag == false)
				{
					// new logic for deliveries
					// check if it is a COD code
					// if so, prompt for the amount to collect
					string service = scanStr.Substring(8, 2);
					if(Global.IsCODCode(service))
					{
						frmCODAmt dlg = new frmCODAmt();
						dlg.lblFor.Text = Global.GetLang("for ", "pour") + scanStr;
						dlg.ShowDialog();
						codAmt = dlg.amtdue;
						dlg.Dispose();
						dlg = null;
					}
				}
			}
			else
			{
				// non ups
				if(scanStr[0] == 'U')
				{
					account = "NONUPS";
				}
				else
				{
					frmAccount dlg = new frmAccount();
					dlg.lblFor.Text = Global.GetLang("for ", "pour") + scanStr;
					dlg.txtAccount.Text = lastAccount;
					dlg.ShowDialog();
					account = dlg.txtAccount.Text;
					dlg.Dispose();
					dlg = null;
				}
				lastAccount = account;
			}
			// codAmt stays 0 for pickups, for non-COD services and for numbers that are not 18
			// characters long.
			Global.AddNewPackage(stopkey, pickupFlag, scanStr,account, codAmt, 0, 0);
			pkgcnt++;
			UpdatePkgCnt();
			RefreshList();
			ss.Close();
			Global.FormBringToFront(this);
		}

		private void UpdatePkgCnt()
		{
			lblPkg.Text = "PKG=" + pkgcnt.ToString();
		}

		/// <summary>
		/// Rebuilds the list from every non-voided package of the stop. Tag keeps the full tracking
		/// number for later queries, while Text may be shortened for display.
		/// </summary>
		private void RefreshList()
		{
			NorleRio.SqlStmt ss = new NorleRio.SqlStmt();
			ss.Execute("SELECT * FROM packages WHERE stopkey = " + stopkey.ToString() + " and status <> 'VOI'");
			listView.Items.Clear();
			pkgcnt = 0;
			while(ss.Read())
			{
				ListViewItem li = new ListViewItem();
				li.Tag = ss.fetch("trackno");
				// inserted for non US tracking numbers. eliminates 1Z
				li.Text = ss.fetch("trackno");
				// "1Z" numbers display as "Z" plus their last ten characters, so
				// "1Z12345E0312345678" shows as "Z0312345678".
				if(li.Text.Substring(0, 2) == "1Z")
				{
					li.Text = "Z" + li.Text.Substring(8, 10);
				}
				li.SubItems.Add(ss.fetch("account"));
				li.SubItems.Add(Global.GetStopStatus(ss));
				listView.Items.Add(li);
				pkgcnt++;
			}
			UpdatePkgCnt();
			ss.Close();
		}

		private void frmDeliveryList_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bc.ShutDown();
		}

		/// <summary>
		/// Reading is armed only while this form is active; Deactivate stops it, so scans are not
		/// handled behind dialogs opened from here.
		/// </summary>
		private void frmDeliveryList_Activated(object sender, System.EventArgs e)
		{
			bc.StartRead(new EventHandler(BarcodeRead));
		}

		private void frmDeliveryList_Deactivate(object sender, System.EventArgs e)
		{
			bc.StopRead();
		}

		private void btnKey_Click(object sender, System.EventArgs e)
		{
			frmKeyPad dlg = new frmKeyPad();
			dlg.SetCaption("Enter tracking no.");
			DialogResult dr = dlg.ShowDialog();
			string trackno = dlg.txtEntry.Text;
			dlg.Dispose();
			dlg = null;
			if(dr == DialogResult.OK)
			{
				// process the track no.
				ProcessScan(trackno);
			}
		}

		/// <summary>
		/// Opens the edit dialog for the selected package, loaded with its amounts by mode. Cancel
		/// voids the package and passes -1 to AddToPkgs. No discards everything. Any other result
		/// saves declaredval and amtcol for pickups, or amtdue for deliveries.
		/// </summary>
		private void listView_ItemActivate(object sender, System.EventArgs e)
		{
			if(listView.SelectedIndices.Count < 1) return;
			frmDelPkgEdit dlg = new frmDelPkgEdit();
			ListViewItem li = listView.Items[listView.SelectedIndices[0]];
			dlg.lblTrackNo.Text = (string) li.Tag;
			dlg.pickupFlag = pickupFlag;
			NorleRio.SqlStmt ss = new NorleRio.SqlStmt();
			ss.Execute("SELECT * FROM packages WHERE stopkey = " + stopkey.ToString() + 
				" and trackno = '" + dlg.lblTrackNo.Text.Replace("'", "''") + "' and status <> 'VOI'");
			ss.Read();
			if(pickupFlag)
			{
				dlg.lblDelivery.Text = Global.GetLang("@PICKUP PACKAGE EDIT", "EDITER @PICKUP");
				dlg.amtdue = ss.fetchDouble("declaredval");
				dlg.collect = ss.fetchDouble("amtcol");
			}
			else
			{
				dlg.lblDelivery.Text = Global.GetLang("DELIVERY PACKAGE EDIT", "EDITER COLIS");
				dlg.amtdue = ss.fetchDouble("amtdue");
			}

			// for updates, establish the new time to be used in the packages table as well as the pkgs table
			DateTime dtNow = System.DateTime.Now;

			NorleRio.SqlHelper sh = new NorleRio.SqlHelper();

			// sort out the results
			DialogResult dr = dlg.ShowDialog();

			if(dr == DialogResult.Cancel) // void of a package
			{
				sh.Add("status", "VOI");
				sh.Add("pkgupdatetime", dtNow);
				// handle the pkgs table entry
				Global.AddToPkgs(stopkey, -1, dtNow);
			}
			else if(dr != DialogResult.No) // regular save, accounting for pickup or delivery modes	
			{
				if(pickupFlag)
				{
					sh.Add("declaredval", dlg.amtdue);
					sh.Add("amtcol", dlg.collect);
				}
				else
				{
					sh.Add("amtdue", dlg.amtdue);
				}
			}
			if(dr != DialogResult.No) // No cancels the edits
			{
				// The trackno comes from Tag with quotes doubled. Excluding 'VOI' rows limits the
				// update to the live copy of the package.
				ss.ExecuteNonQuery(sh.BuildUpdate("UPDATE packages", "WHERE stopkey = " + stopkey.ToString() + " and trackno = '" + ((string) li.Tag).Replace("'", "''") + "' and status <> 'VOI'"));

				// set the last modified flag on pkgs to now
				Global.AddToPkgs(stopkey, 0, dtNow);
			}
			ss.Close();
			dlg.Dispose();
			dlg = null;
			// regardless of save, cancel or void, update the list
			RefreshList();
			Global.FormBringToFront(this);
		}

		/// <summary>
		/// If the stop has no remaining packages by GetPackageCount, its voided package rows and
		/// the stop row are deleted, and true is returned so callers can report the stop as gone.
		/// </summary>
		private bool SaveStop()
		{
			bool bStopChanged = false;
			NorleRio.SqlStmt ss = new NorleRio.SqlStmt();
			if(Global.GetPackageCount(ss, stopkey, true) == 0)
			{
				// delete using the new logic 
				ss.ExecuteNonQuery("DELETE FROM packages WHERE stopkey = " + stopkey.ToString() + " and status = 'VOI'");
				ss.ExecuteNonQuery("DELETE FROM stop WHERE stopkey = " + stopkey.ToString());
				bStopChanged = true;
			}
			ss.Close();
			return(bStopChanged);
		}
		private void btnDone_Click(object sender, System.EventArgs e)
		{
			// Yes means the stop was deleted; OK means it still exists.
			if(SaveStop())
				DialogResult = DialogResult.Yes;
			else
				DialogResult = DialogResult.OK;
		}

		private void btnStop_Click(object sender, System.EventArgs e)
		{
			// Retry means the stop was deleted; No asks the caller to open the stop for editing.
			if(SaveStop())
				DialogResult = DialogResult.Retry;  // stop edits
			else
				DialogResult = DialogResult.No;  // for going to edit stop
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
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
			this.lblDelivery = new System.Windows.Forms.Label();
			this.lblCust = new System.Windows.Forms.Label();
			this.lblPkg = new System.Windows.Forms.Label();
			this.listView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.btnKey = new System.Windows.Forms.Button();
			this.btnDone = new System.Windows.Forms.Button();
			this.btnStop = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblDelivery
			// 
			this.lblDelivery.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblDelivery.Location = new System.Drawing.Point(8, 8);
			this.lblDelivery.Name = "lblDelivery";
			this.lblDelivery.Size = new System.Drawing.Size(188, 20);
			this.lblDelivery.Text = "DELIVERY PACKAGE LIST";
			// 
			// lblCust
			// 
			this.lblCust.Location = new System.Drawing.Point(8, 32);
			this.lblCust.Name = "lblCust";
			this.lblCust.Size = new System.Drawing.Size(156, 20);
			this.lblCust.Text = "customer";
			// 
			// lblPkg
			// 
			this.lblPkg.Location = new System.Drawing.Point(168, 32);
			this.lblPkg.Name = "lblPkg";
			this.lblPkg.Size = new System.Drawing.Size(68, 20);
			this.lblPkg.Text = "PKG=0";
			// 
			// listView
			// 
			this.listView.Activation = System.Windows.Forms.ItemActivation.TwoClick;
			this.listView.Columns.Add(this.columnHeader1);
			this.listView.Columns.Add(this.columnHeader2);
			this.listView.Columns.Add(this.columnHeader3);
			this.listView.FullRowSelect = true;
			this.listView.Location = new System.Drawing.Point(8, 60);
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(224, 180);
			this.listView.TabIndex = 3;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.ItemActivate += new System.EventHandler(this.listView_ItemActivate);
			this.columnHeader1.Text = "TRACKING NO.";
			this.columnHeader1.Width = 192 - 60 - 15;
			this.columnHeader2.Text = "SHIPPER";
			this.columnHeader2.Width = 60;
			this.columnHeader3.Text = "";
			this.columnHeader3.Width = 30;
			// 
			// btnKey
			// 
			this.btnKey.Location = new System.Drawing.Point(8, 256);
			this.btnKey.Name = "btnKey";
			this.btnKey.Size = new System.Drawing.Size(68, 20);
			this.btnKey.TabIndex = 4;
			this.btnKey.Text = "KEY";
			this.btnKey.Click += new System.EventHandler(this.btnKey_Click);
			// 
			// btnDone
			// 
			this.btnDone.Location = new System.Drawing.Point(163, 256);
			this.btnDone.Name = "btnDone";
			this.btnDone.Size = new System.Drawing.Size(68, 20);
			this.btnDone.TabIndex = 6;
			this.btnDone.Text = "DONE";
			this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
			// 
			// btnStop
			// 
			this.btnStop.Location = new System.Drawing.Point(86, 256);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(68, 20);
			this.btnStop.TabIndex = 5;
			this.btnStop.Text = "@STOP";
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// frmDeliveryList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.ControlBox = false;
			this.Controls.Add(this.btnStop);
			this.Controls.Add(this.btnDone);
			this.Controls.Add(this.btnKey);
			this.Controls.Add(this.listView);
			this.Controls.Add(this.lblPkg);
			this.Controls.Add(this.lblCust);
			this.Controls.Add(this.lblDelivery);
			this.Name = "frmDeliveryList";
			this.Text = "UPS TPD";
			this.Deactivate += new System.EventHandler(this.frmDeliveryList_Deactivate);
			this.Load += new System.EventHandler(this.frmDeliveryList_Load);
			this.Activated += new System.EventHandler(this.frmDeliveryList_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDeliveryList_Closing);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
