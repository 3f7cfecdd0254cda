/*
 * Scans or keys package tracking numbers into one stop and edits their statuses in the packages
 * table. Scans arrive through BarcodeRead, which runs only while the form is active. ProcessScan
 * checks, de-duplicates and inserts each package, and RefreshList then redraws the list from the
 * database. The stopkey, pickupFlag and deliveryInit fields must be set before the form loads,
 * because every query and branch reads them. The button and list handlers open modal dialogs,
 * write the results back with SqlHelper-built statements and reload the list, while btnDone and
 * Closing set the DialogResult and decide whether statuses are reset.
 */
namespace Tundra
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Symbol.Barcode;

	/// <summary>
	/// Summary description for frmStopUpdate.
	/// </summary>
	public class frmStopUpdate : Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button btnStatus;
		private System.Windows.Forms.Button btnAll;
		private System.Windows.Forms.Label lblStop;
		private System.Windows.Forms.ListView listView;
		private System.Windows.Forms.Button btnKey;
		private System.Windows.Forms.Button btnDone;

		private NorleRio.BarCode bc = new NorleRio.BarCode();
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.Button btnExit;
		/// <summary>
		/// The stop whose packages are listed and written; it is joined into every WHERE clause.
		/// </summary>
		public int stopkey;
		/// <summary>
		/// True for a pickup stop; it picks the initial package status, the statType passed on, and
		/// which edit dialog opens.
		/// </summary>
		public bool pickupFlag;
		/// <summary>
		/// When set, Load retitles the form and hides ALL and STATUS, and DONE returns No without
		/// completing the stop.
		/// </summary>
		public bool deliveryInit;
		/// <summary>
		/// ResiLocation and InfoNotice are written to the stop row only when a delivery stop is
		/// completed.
		/// </summary>
		public bool ResiLocation;
		public string InfoNotice;

		public frmStopUpdate()
		{
			InitializeComponent();

			// Pairs each button with an alternate-language caption for Global.TransDialog.
			Global.LangTrans[] trans = new Global.LangTrans[] {new Global.LangTrans(btnAll, "TOUT"),
																 new Global.LangTrans(btnDone, "COMP")};

			Global.TransDialog(trans);

			listView.FullRowSelect = true;
			
			// Only arms the reader with BarcodeRead as its handler; reading itself starts in
			// Activated.
			bc.InitReader(new EventHandler(BarcodeRead));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			mainMenu1 = new System.Windows.Forms.MainMenu();
			btnStatus = new System.Windows.Forms.Button();
			btnAll = new System.Windows.Forms.Button();
			lblStop = new System.Windows.Forms.Label();
			listView = new System.Windows.Forms.ListView();
			columnHeader1 = new System.Windows.Forms.ColumnHeader();
			columnHeader2 = new System.Windows.Forms.ColumnHeader();
			columnHeader3 = new System.Windows.Forms.ColumnHeader();
			columnHeader4 = new System.Windows.Forms.ColumnHeader();
			btnKey = new System.Windows.Forms.Button();
			btnDone = new System.Windows.Forms.Button();
			btnExit = new System.Windows.Forms.Button();
			SuspendLayout();
			// 
			// btnStatus
			// 
			btnStatus.Location = new System.Drawing.Point(8, 37);
			btnStatus.Name = "btnStatus";
			btnStatus.Size = new System.Drawing.Size(72, 20);
			btnStatus.TabIndex = 0;
			btnStatus.Text = "STATUS";
			btnStatus.Click += new System.EventHandler(btnStatus_Click);
			// 
			// btnAll
			// 
			btnAll.Location = new System.Drawing.Point(160, 37);
			btnAll.Name = "btnAll";
			btnAll.Size = new System.Drawing.Size(72, 20);
			btnAll.TabIndex = 1;
			btnAll.Text = "ALL";
			btnAll.Click += new System.EventHandler(btnAll_Click);
			// 
			// lblStop
			// 
			lblStop.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			lblStop.Location = new System.Drawing.Point(8, 8);
			lblStop.Name = "lblStop";
			lblStop.Size = new System.Drawing.Size(180, 20);
			lblStop.Text = "@STOP UPDATE";
			// 
			// listView
			// 
			listView.Activation = System.Windows.Forms.ItemActivation.TwoClick;
			listView.Columns.Add(columnHeader1);
			listView.Columns.Add(columnHeader2);
			listView.Columns.Add(columnHeader3);
			listView.Columns.Add(columnHeader4);
			listView.Location = new System.Drawing.Point(2, 70);
			listView.Name = "listView";
			listView.Size = new System.Drawing.Size(236, 148);
			listView.TabIndex = 3;
			listView.View = System.Windows.Forms.View.Details;
			listView.ItemActivate += new System.EventHandler(listView_ItemActivate);
			// 
			// columnHeader1
			// 
			columnHeader1.Text = "TRACKING NO.";
			columnHeader1.Width = 96;
			// 
			// columnHeader2
			// 
			columnHeader2.Text = "SHIPPER";
			columnHeader2.Width = 60;
			// 
			// columnHeader3
			// 
			columnHeader3.Text = "";
			columnHeader3.Width = 37;
			// 
			// columnHeader4
			// 
			columnHeader4.Text = "";
			columnHeader4.Width = 27;
			// 
			// btnKey
			// 
			btnKey.Location = new System.Drawing.Point(8, 232);
			btnKey.Name = "btnKey";
			btnKey.Size = new System.Drawing.Size(72, 20);
			btnKey.TabIndex = 4;
			btnKey.Text = "KEY";
			btnKey.Click += new System.EventHandler(btnKey_Click);
			// 
			// btnDone
			// 
			btnDone.Location = new System.Drawing.Point(160, 232);
			btnDone.Name = "btnDone";
			btnDone.Size = new System.Drawing.Size(72, 20);
			btnDone.TabIndex = 5;
			btnDone.Text = "DONE";
			btnDone.Click += new System.EventHandler(btnDone_Click);
			// 
			// btnExit
			// 
			btnExit.Location = new System.Drawing.Point(185, 0);
			btnExit.Name = "btnExit";
			btnExit.Size = new System.Drawing.Size(55, 20);
			btnExit.TabIndex = 7;
			btnExit.Text = "Exit";
			btnExit.Click += new System.EventHandler(btnExit_Click);
			// 
			// frmStopUpdate
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			AutoScroll = true;
			ClientSize = new System.Drawing.Size(240, 294);
			ControlBox = false;
			Controls.Add(btnExit);
			Controls.Add(btnDone);
			Controls.Add(btnKey);
			Controls.Add(listView);
			Controls.Add(lblStop);
			Controls.Add(btnAll);
			Controls.Add(btnStatus);
			Name = "frmStopUpdate";
			Text = "UPS TPD";
			Deactivate += new System.EventHandler(frmStopUpdate_Deactivate);
			Load += new System.EventHandler(frmStopUpdate_Load);
			Activated += new System.EventHandler(frmStopUpdate_Activated);
			Closing += new System.ComponentModel.CancelEventHandler(frmStopUpdate_Closing);
			ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Takes the pending scan from the reader. Only a successful read is processed, and only
		/// then is reading re-armed here; otherwise Activated starts it again when the form regains
		/// focus.
		/// </summary>
		private void BarcodeRead(object sender, EventArgs evh)
		{
			Symbol.Barcode.ReaderData myData;
			
			
			myData=bc.MyReader.GetNextReaderData();
				
				
			if (myData.Result == Symbol.Results.SUCCESS)
			{
	
				ProcessScan(myData.Text);

				bc.StartRead(new EventHandler(BarcodeRead));
			}
		}
 
		/// <summary>
		/// Checks a scanned or keyed tracking number, rejects duplicates within the stop, works out
		/// the account and any COD amount, inserts the package row and redraws the list.
		/// </summary>
		private void ProcessScan(string scanStr)
		{

			// invalid barcode
			if (!Global.UPSCheckSum(scanStr))
			{
				Global.PlayAlarm(Global.SoundTypes.ERROR);
				MessageBox.Show(Global.GetLang("Please Re-Scan BarCode", "Veuillez scanner encore"), 
					Global.GetLang("Invalid Barcode", "No de suivi invalide"), 
					MessageBoxButtons.OK, 
					MessageBoxIcon.None, 
					MessageBoxDefaultButton.Button1);
				return;
			}

			// error if duplicate track number
			NorleRio.SqlStmt stmt=new NorleRio.SqlStmt();
			// A count above zero for this stop and number means the package is already present, so
			// no row is inserted.
			if (Global.GetPackageCount(stmt, stopkey, true, scanStr) > 0)
			{
				Global.PlayAlarm(Global.SoundTypes.ERROR);
				MessageBox.Show(Global.GetLang("Duplicate tracking number", "No de suivi en double"), 
					Global.GetLang("Scan Error", "Erreur de Scan"),
					MessageBoxButtons.OK, 
					MessageBoxIcon.None, 
					MessageBoxDefaultButton.Button1);
			}
			else 
			{
				Global.PlayAlarm(Global.SoundTypes.SUCCESS);

				// setup account number
				string account;

				double codAmt=0;

				// For an 18-character number the account is characters 2-7 and the function code
				// is characters 8-9; for example "1ZAAAAAABB12345678" gives account "AAAAAA" and
				// code "BB".
				if (scanStr.Length == 18)
				{
					account=scanStr.Substring(2,6);
					string l_func=scanStr.Substring(8,2);

					// if is a COD parcel, prompt
					if (Global.IsCODCode(l_func) && !pickupFlag)
					{
						frmCODAmt fcod=new frmCODAmt();

						fcod.lblFor.Text=Global.GetLang("for ", "pour") + scanStr;

						fcod.ShowDialog();

						// amtdue is read before Dispose, so the value is kept once the dialog is
						// released.
						codAmt=fcod.amtdue;

						fcod.Dispose(); 
						fcod=null;
					} 

				}
				else if (scanStr[0] == 'U')
				{
					account="NONUPS";
				}
				else
				{
					frmAccount acct=new frmAccount();

					acct.lblFor.Text=Global.GetLang("for ", "pour") + scanStr;

					acct.ShowDialog();
					
					account=acct.txtAccount.Text;

					acct.Dispose();
					acct=null;
				}

				NorleRio.SqlHelper hlp=new NorleRio.SqlHelper();

				DateTime dt=System.DateTime.Now;

				// Both timestamps share one DateTime, so the creation and update times match
				// exactly.
				hlp.Add("pkgcreatetime", dt);
				hlp.Add("pkgupdatetime", dt);

				hlp.Add("stopkey", stopkey);

				if (pickupFlag)
					hlp.Add("status", "PU");
				else
					hlp.Add("status", "DES");

				hlp.Add("trackno", scanStr);
				hlp.Add("account", account);
				// New packages start with no declared value, nothing collected, empty remarks and
				// cheque set.
				hlp.Add("declaredval", 0);

				hlp.Add("amtdue", codAmt);
				hlp.Add("amtcol", 0);

				hlp.Add("remarks", "");
				hlp.Add("cheque", true);

				stmt.ExecuteNonQuery(hlp.BuildInsert("INSERT INTO packages"));

				// The count argument is 1 after an insert, -1 after a void and 0 after other edits
				// on this form.
				Global.AddToPkgs(stopkey, 1, dt);
				stmt.Close();
				
				RefreshList();
				
				Global.FormBringToFront(this);
			}
		}

		/// <summary>
		/// Reloads every non-void package of the stop into the list and marks delivery packages
		/// that still need input with a leading asterisk.
		/// </summary>
		private void RefreshList()
		{
			NorleRio.SqlStmt stmt=new NorleRio.SqlStmt();

			stmt.Execute("SELECT * FROM packages WHERE stopkey = " + stopkey + " and status <> 'VOI'");
			listView.Items.Clear();

			bool needsAttention=false;

			while (stmt.Read())
			{
				if (!pickupFlag)
				{
					// Reset for each row so that one flagged package does not mark the rows after
					// it.
					needsAttention=false;
					// A row is flagged when an amount is due but nothing has been collected;
					// otherwise the function code decides.
					if (stmt.fetchDouble("amtdue") > 0 && stmt.fetchDouble("amtcol") <= 0)
						needsAttention=true;
					else 
					{
						string l_func;
						l_func=stmt.fetch("trackno");
						if (l_func.Length == 18)
						{
							l_func=l_func.Substring(8,2);
							// Exchange codes need the expac flag and a non-blank return label; Pac
							// codes need only the expac flag.
							if ((Global.IsExCode(l_func) 
								&& (!stmt.fetchBool("expac") || stmt.fetch("returnlbl").Trim().Length == 0))
								|| (Global.IsPacCode(l_func)
								&& !stmt.fetchBool("expac")))
								needsAttention=true;
						}
					}
				}

				ListViewItem item=new ListViewItem();

				// Tag keeps the full tracking number because Text is shortened and prefixed below;
				// the handlers look rows up by Tag.
				item.Tag=stmt.fetch("trackno");
				item.Text=stmt.fetch("trackno");

				// A "1Z" number is shown as "Z" plus its last 10 characters, so 18 characters
				// become 11.
				if (item.Text.Substring(0,2) == "1Z")
					item.Text="Z" + item.Text.Substring(8,10);

				// Two spaces keep unflagged rows lined up with flagged ones; pickup rows get
				// neither prefix.
				if (!pickupFlag)
					if (needsAttention)
						item.Text="*" + item.Text;
					else
						item.Text="  " + item.Text;

				item.SubItems.Add(stmt.fetch("account"));
				item.SubItems.Add(stmt.fetch("status"));
				item.SubItems.Add(Global.GetStopStatus(stmt));

				listView.Items.Add(item);
			}

			stmt.Close();
		}

		private void frmStopUpdate_Load(object sender, System.EventArgs e)
		{
			// Load reads deliveryInit here, so it has to be set before the form is shown.
			if (deliveryInit)
			{
				lblStop.Text="PACKAGE UPDATE";
				btnAll.Visible=false;
				btnStatus.Visible=false;
			}
			RefreshList();
		}

		//
		// Reset all non-void packages of the stop to their initial status.
		//
		private void ResetStatus()
		{
			NorleRio.SqlStmt stmt=new NorleRio.SqlStmt();
			NorleRio.SqlHelper hlp=new NorleRio.SqlHelper();

			hlp.Add("pkgupdatetime", System.DateTime.Now);

			// Uses the same initial status, PU or DES, that ProcessScan gives new rows.
			if (pickupFlag)
				hlp.Add("status", "PU");
			else
				hlp.Add("status", "DES");

			stmt.ExecuteNonQuery(hlp.BuildUpdate("UPDATE packages", "WHERE stopkey = " + stopkey + " and status <> 'VOI'"));
			stmt.Close();
		}

		/// <summary>
		/// Applies one chosen status code to every non-void package of the stop; statType is 2 for
		/// pickups and 1 for deliveries.
		/// </summary>
		private void btnAll_Click(object sender, System.EventArgs e)
		{
			frmStatusCodes frmPkgStat=new frmStatusCodes();

			if (pickupFlag)
				frmPkgStat.statType=2;
			else
				frmPkgStat.statType=1;

			if (frmPkgStat.ShowDialog() == DialogResult.OK)
			{
				string l_status=frmPkgStat.statusCode;

				DateTime l_dt=System.DateTime.Now;
				Global.AddToPkgs(stopkey, 0, l_dt);

				NorleRio.SqlStmt up=new NorleRio.SqlStmt();
				NorleRio.SqlHelper up_dh=new NorleRio.SqlHelper();

				up_dh.Add("pkgupdatetime", System.DateTime.Now);
				up_dh.Add("status", l_status);
				
				up.ExecuteNonQuery(up_dh.BuildUpdate("UPDATE packages", "WHERE stopkey = " + stopkey + " and status <> 'VOI'"));

				up.Close();

				RefreshList();				
			}
			frmPkgStat.Dispose();
			frmPkgStat=null;
			Global.FormBringToFront(this);
		}

		/// <summary>
		/// Decides how the form ends: Yes after the stop is completed, Abort after the user
		/// declines, and No when the stop cannot be completed or deliveryInit is set.
		/// </summary>
		private void btnDone_Click(object sender, System.EventArgs e)
		{
			if (deliveryInit)
			{
				DialogResult=DialogResult.No;
				return;
			}

			NorleRio.SqlStmt stmt=new NorleRio.SqlStmt();
			stmt.Execute("SELECT * FROM packages WHERE stopkey = " + stopkey + " and status = 'DES'");
			
			// A delivery stop can be completed only once no package is still DES; for a pickup,
			// GetPackageCount must return a positive count.
			if ((!pickupFlag && !stmt.Read()) || (pickupFlag && Global.GetPackageCount(stmt, stopkey, false) > 0))
			{
				if (MessageBox.Show(Global.GetLang("Complete this stop?", "Terminer cet arret?"),
					Global.GetLang("STOP STATUS", "STATUT D'ARRET"), MessageBoxButtons.YesNo,
					MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					// Set the stop to completed
					NorleRio.SqlHelper hlp=new NorleRio.SqlHelper();
					
					DateTime dt=System.DateTime.Now;

					// Marks the stop row completed and unsent, stamping both time columns with one
					// DateTime.
					hlp.Add("completed", dt);
					hlp.Add("stopupdated", dt);
					hlp.Add("status", "C");
					hlp.Add("sent", false);

					if (!pickupFlag)
					{
						hlp.Add("residential", ResiLocation);
						hlp.Add("infonotice", InfoNotice);
					}

					stmt.ExecuteNonQuery(hlp.BuildUpdate("UPDATE stop", "WHERE stopkey = " + stopkey));
					DialogResult=DialogResult.Yes;
				}
				else
				{
					// Reset statuses, because task was cancelled
					if (!pickupFlag)
					{
						// Only delivery stops are reset here; pickup statuses are left as they
						// are.
						ResetStatus();
					}
					DialogResult=DialogResult.Abort;
				}
			}
			else
			{
				DialogResult=DialogResult.No;
			}

			stmt.Close();
		}

		private void frmStopUpdate_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{

			// process the roll back if OK button is pressed
			if (DialogResult == DialogResult.OK)
			{
				ResetStatus();
			}

			// The reader is shut down on every close, whatever the result.
			bc.ShutDown();
			
		}

		private void frmStopUpdate_Activated(object sender, System.EventArgs e)
		{
			// Reading runs only while this form is active, so no scans are taken while a dialog
			// opened from it has focus.
			bc.StartRead(new EventHandler(BarcodeRead));
		}

		private void frmStopUpdate_Deactivate(object sender, System.EventArgs e)
		{
			bc.StopRead();		
		}

		private void btnKey_Click(object sender, System.EventArgs e)
		{
			frmKeyPad fkey=new frmKeyPad();

			fkey.SetCaption("Enter tracking no.");

			DialogResult rc=fkey.ShowDialog();

			// The entry text is captured before Dispose, and ProcessScan runs only when the keypad
			// returned OK.
			string trackNo=fkey.txtEntry.Text;

			fkey.Dispose();
			fkey=null;

			if (rc == DialogResult.OK)
				ProcessScan(trackNo);

			Global.FormBringToFront(this);
		}

		private void btnStatus_Click(object sender, System.EventArgs e)
		{
			// Only the first selected row is edited; with no selection nothing happens.
			if (listView.SelectedIndices.Count > 0)
			{
				frmStatusCodes frmPkgStat=new frmStatusCodes();

				if (pickupFlag)
					frmPkgStat.statType=2;
				else
					frmPkgStat.statType=1;

				ListViewItem item=listView.Items[listView.SelectedIndices[0]];

				string tr_no=(string)item.Tag;

				NorleRio.SqlStmt stmt=new NorleRio.SqlStmt();

				// Single quotes in the tracking number are doubled so the value stays one SQL
				// string literal.
				stmt.Execute("SELECT * FROM packages WHERE stopkey = " + stopkey + " and status <> 'VOI' and trackno = '" + tr_no.Replace("'", "''") + "'");
				stmt.Read();

				// The dialog opens preset to the package's current status.
				frmPkgStat.statusCode=stmt.fetch("status");

				DialogResult rc=frmPkgStat.ShowDialog();
				string l_status=frmPkgStat.statusCode;

				frmPkgStat.Dispose();
				frmPkgStat=null;

				if (rc == DialogResult.OK)
				{
					// update the database with the new status
					
					DateTime l_dt=System.DateTime.Now;

					NorleRio.SqlHelper up_dh=new NorleRio.SqlHelper();

					up_dh.Add("pkgupdatetime", l_dt);
					up_dh.Add("status", l_status);
				
					stmt.ExecuteNonQuery(up_dh.BuildUpdate("UPDATE packages", "WHERE stopkey = " + stopkey + 
						" and trackno = '" + tr_no.Replace("'", "''") + "'" +
						" and status <> 'VOI'"));

					Global.AddToPkgs(stopkey, 0, l_dt);

					RefreshList();				
				}
				stmt.Close();

				Global.FormBringToFront(this);
			}

		}

		#region Modify Package
		/// <summary>
		/// Opens the edit dialog that fits the stop type and the package function code, writes the
		/// result to that package row, and then always reloads the list, even when no row was
		/// selected.
		/// </summary>
		private void listView_ItemActivate(object sender, System.EventArgs e)
		{
			if (listView.SelectedIndices.Count > 0)
			{
				NorleRio.SqlStmt stmt=new NorleRio.SqlStmt();


				if (pickupFlag)
				{
					#region COD amount dialog

					frmDelPkgEdit fd=new frmDelPkgEdit();

					ListViewItem item=listView.Items[listView.SelectedIndices[0]];

					fd.lblTrackNo.Text=(string)item.Tag;
					fd.pickupFlag=pickupFlag;

					stmt.Execute("SELECT * FROM packages WHERE stopkey = " + stopkey + " and trackno = '" + fd.lblTrackNo.Text.Replace("'", "''") + "' and status <> 'VOI'");
					stmt.Read();

					fd.lblDelivery.Text=Global.GetLang("@PICKUP PACKAGE EDIT", "EDITER @PICKUP");
					// The pickup dialog edits the declared value through its amtdue field and the
					// amount collected through collect.
					fd.amtdue=stmt.fetchDouble("declaredval");
					fd.collect=stmt.fetchDouble("amtcol");

					DateTime l_dt=System.DateTime.Now;

					NorleRio.SqlHelper up_dh=new NorleRio.SqlHelper();

					DialogResult rc=fd.ShowDialog();
					double val=fd.amtdue;
					double amt=fd.collect;
						
					fd.Dispose();
					fd=null;

					// No discards the edit. Cancel voids the package and reports -1, followed by
					// the 0 update below. Any other result saves the declared value and the amount
					// collected.
					if (rc != DialogResult.No)
					{
						if (rc == DialogResult.Cancel)
						{
							up_dh.Add("status", "VOI");
							up_dh.Add("pkgupdatetime", l_dt);
							Global.AddToPkgs(stopkey, -1, l_dt);
						}
						else if (pickupFlag)
						{
							up_dh.Add("declaredval", val);
							up_dh.Add("amtcol", amt);
						}
						else 
							up_dh.Add("amtdue", val);
						
						stmt.ExecuteNonQuery(up_dh.BuildUpdate("UPDATE packages", "WHERE stopkey = " + stopkey + " and trackno = '" + ((string)item.Tag).Replace("'", "''") + "'" + " and status <> 'VOI'"));
						Global.AddToPkgs(stopkey, 0, l_dt);
					}
					
					#endregion
				}
				else
				{
					#region COD amount dialog
					
					string trno=(string)listView.Items[listView.SelectedIndices[0]].Tag;
				
					//if package is COD, X, P, prompt
					string l_func="";
					
					// Codes are tested in the order C, X, P, so a code that matches more than one
					// test ends as the last match; numbers that are not 18 characters long stay
					// blank and go to the plain edit dialog.
					if (trno.Length == 18)
					{
						if (Global.IsCODCode(trno.Substring(8,2)))
							l_func="C";
				
						if (Global.IsExCode(trno.Substring(8,2)))
							l_func="X";

						if (Global.IsPacCode(trno.Substring(8,2)))
							l_func="P";
					}
				
					if (l_func == "X" || l_func == "P")
					{
						frmExPac f=new frmExPac();

						f.Exchange=l_func == "X";
						f.lblTrackNo.Text=trno;

						stmt.Execute("SELECT * FROM packages WHERE stopkey = " + stopkey + " and status <> 'VOI' and trackno = '" + trno.Replace("'", "''") + "'");
						stmt.Read();

						f.txtReturnLbl.Text=stmt.fetch("returnlbl");
						f.txtRemarks.Text=stmt.fetch("remarks");
				
						DialogResult rc=f.ShowDialog();
						string remLbl=f.txtRemarks.Text;
						string retLbl=f.txtReturnLbl.Text;
							
						f.Dispose();
						f=null;

						if (rc == DialogResult.Yes)
						{
							DateTime l_dt=System.DateTime.Now;

							NorleRio.SqlHelper up_dh=new NorleRio.SqlHelper();

							up_dh.Add("pkgupdatetime", l_dt);
							up_dh.Add("expac", true);
							
							// Only exchange packages store the return label. Both kinds set expac
							// and remarks, and RefreshList then stops flagging them, provided an
							// exchange has a return label.
							if (l_func == "X")
								up_dh.Add("returnlbl", retLbl);					
							
							up_dh.Add("remarks", remLbl);

							stmt.ExecuteNonQuery(up_dh.BuildUpdate("UPDATE packages", "WHERE stopkey = " + stopkey + 
																	" and status <> 'VOI' and trackno = '" + trno.Replace("'", "''") + "'"));
							Global.AddToPkgs(stopkey, 0, l_dt);
						}
					}
					else
					{
						frmStopEdit fedit=new frmStopEdit();

						fedit.cod=(l_func == "C");
						fedit.lblTrackNo.Text=trno;

						stmt.Execute("SELECT * FROM packages WHERE stopkey = " + stopkey + 
										" and status <> 'VOI' and trackno = '" + trno.Replace("'", "''") + "'");
						stmt.Read();
						
						// Amounts show with two decimals; for example 12.5 shows as 12.50 and 0 as
						// 0.00.
						fedit.lblDue.Text=stmt.fetchDouble("amtdue").ToString("####0.00");

						// If something was collected or cash was chosen, the stored collection is
						// shown; otherwise the amount due is offered as the default.
						if(stmt.fetchDouble("amtcol") > 0 || stmt.fetchBool("cheque") == false)
							fedit.txtCollected.Text=stmt.fetchDouble("amtcol").ToString("####0.00");
						else
							fedit.txtCollected.Text=stmt.fetchDouble("amtdue").ToString("####0.00");

						fedit.txtRemarks.Text=stmt.fetch("remarks");

						// The cash and cheque toggles are preset only for a package edited before;
						// a fresh one starts with neither chosen.
						if(stmt.fetchDouble("amtcol") > 0 || fedit.txtRemarks.Text.Length > 0 || stmt.fetchBool("cheque") == false)
						{
							fedit.cheque=stmt.fetchBool("cheque");
							fedit.cash=!stmt.fetchBool("cheque");
						}
						else
						{
							fedit.cheque=false;
							fedit.cash=false;
						}
						
						DialogResult rc=fedit.ShowDialog();
						bool cheque=fedit.cheque;
						string remarks=fedit.txtRemarks.Text;
						double collected=0;

						try
						{
							// Text that does not parse as a number is stored as 0 collected.
							collected=Convert.ToDouble(fedit.txtCollected.Text);
						}
						catch
						{
							collected=0;
						}

						fedit.Dispose();
						fedit=null;

						if (rc == DialogResult.Yes)
						{

							DateTime l_dt=System.DateTime.Now;

							NorleRio.SqlHelper up_dh=new NorleRio.SqlHelper();

							up_dh.Add("pkgupdatetime", l_dt);
							up_dh.Add("cheque", cheque);
							up_dh.Add("remarks", remarks);
							
							// stmt still holds the row read before the dialog; when nothing was
							// due, the collected amount also becomes the amount due.
							if (stmt.fetchDouble("amtdue") == 0)
								up_dh.Add("amtdue", collected);

							up_dh.Add("amtcol", collected);

							stmt.ExecuteNonQuery(up_dh.BuildUpdate("UPDATE packages", "WHERE stopkey = " + stopkey + 
								" and status <> 'VOI' and trackno = '" + trno.Replace("'", "''") + "'"));
							Global.AddToPkgs(stopkey, 0, l_dt);
						}
					}
					#endregion
				}

				stmt.Close();
			}

			RefreshList();
			Global.FormBringToFront(this);
		}
		#endregion

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}	

	}
}
