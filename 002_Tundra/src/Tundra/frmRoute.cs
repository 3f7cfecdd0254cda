/*
 * Lists the stops scheduled for one manifest date in daily-sequence order, and lets the user open
 * a stop, add a delivery or pickup, or move a stop up or down. The caller sets maniDate before the
 * form loads. Every action ends in RefreshList, which first rewrites the manifest's delivery and
 * pickup counts and then rebuilds the list and reselects a row. Each item carries a RouteStop
 * holding the stop's sequence and ndx, which the shift buttons use to swap sequences in the
 * database.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using NorleRio;

namespace Tundra
{
	public class frmRoute : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblRoute;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.Button btnDelivery;
		/// <summary>
		/// Queries match schdate or manidate at midnight of this day through a {ts} literal built
		/// from the date part only, so any time this field holds is ignored.
		/// </summary>
		public System.DateTime maniDate;
		private System.Windows.Forms.Button btnPickup;
		private System.Windows.Forms.Button btnExit;
		private ImageButton imgUpButton,imgDnButton;
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.lblRoute = new System.Windows.Forms.Label();
			this.lblDate = new System.Windows.Forms.Label();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.btnDelivery = new System.Windows.Forms.Button();
			this.btnPickup = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblRoute
			// 
			this.lblRoute.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblRoute.Location = new System.Drawing.Point(8, 8);
			this.lblRoute.Name = "lblRoute";
			this.lblRoute.Size = new System.Drawing.Size(100, 20);
			this.lblRoute.Text = "ROUTE LIST";
			// 
			// lblDate
			// 
			this.lblDate.Location = new System.Drawing.Point(74, 26);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(128, 20);
			this.lblDate.Text = "DATE";
			// 
			// listView1
			// 
			this.listView1.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.listView1.Columns.Add(this.columnHeader1);
			this.listView1.Columns.Add(this.columnHeader2);
			this.listView1.Columns.Add(this.columnHeader3);
			this.listView1.Location = new System.Drawing.Point(4, 44);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(232, 184);
			this.listView1.TabIndex = 2;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "STOP";
			this.columnHeader1.Width = 90;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "ADDRESS";
			this.columnHeader2.Width = 90;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "PKG";
			this.columnHeader3.Width = 37;
			// 
			// btnDelivery
			// 
			this.btnDelivery.Location = new System.Drawing.Point(8, 266);
			this.btnDelivery.Name = "btnDelivery";
			this.btnDelivery.Size = new System.Drawing.Size(72, 20);
			this.btnDelivery.TabIndex = 7;
			this.btnDelivery.Text = "ADD DEL";
			this.btnDelivery.Click += new System.EventHandler(this.btnDelivery_Click);
			// 
			// btnPickup
			// 
			this.btnPickup.Location = new System.Drawing.Point(160, 266);
			this.btnPickup.Name = "btnPickup";
			this.btnPickup.Size = new System.Drawing.Size(72, 20);
			this.btnPickup.TabIndex = 8;
			this.btnPickup.Text = "ADD PU";
			this.btnPickup.Click += new System.EventHandler(this.btnPickup_Click);
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(185, 0);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(55, 20);
			this.btnExit.TabIndex = 11;
			this.btnExit.Text = "Exit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// frmRoute
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.ControlBox = false;
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnPickup);
			this.Controls.Add(this.btnDelivery);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.lblDate);
			this.Controls.Add(this.lblRoute);
			this.MinimizeBox = false;
			this.Name = "frmRoute";
			this.Text = "Parcel TPD";
			this.Load += new System.EventHandler(this.frmRoute_Load);
			this.ResumeLayout(false);
		}
		public frmRoute()
		{
			InitializeComponent();
			// Up Dn
			imgUpButton = new ImageButton();
			// The arrow images are loaded from embedded resources by name, so these names must
			// match the resources in the executing assembly.
			imgUpButton.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Tundra.Images.uparrow.bmp"));
			imgUpButton.Location = new Point(SIPControl.XFactor(23),SIPControl.YFactor(230));
			imgUpButton.Size = new Size(SIPControl.XFactor(32),SIPControl.YFactor(32));
			imgUpButton.Click += new EventHandler(btnShiftUp_Click);
			this.Controls.Add(imgUpButton);
			imgDnButton = new ImageButton();
			imgDnButton.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Tundra.Images.DnArrow.bmp"));
			imgDnButton.Location = new Point(SIPControl.XFactor(180),SIPControl.YFactor(230));
			imgDnButton.Size = new Size(SIPControl.XFactor(32),SIPControl.YFactor(32));
			imgDnButton.Click += new EventHandler(btnShiftDown_Click);
			this.Controls.Add(imgDnButton);
			Global.LangTrans[] xlate = {
										   new Global.LangTrans(lblRoute,"LIST DE ROUTE")
									   };
			Global.TransDialog(xlate);
			listView1.FullRowSelect = true;
		}
		/// <summary>
		/// Counts the day's stops, treating stoptype "P" as a pickup and any other value as a
		/// delivery, and writes both totals to the manifest row for the same date; with no stops,
		/// both totals are written as zero.
		/// </summary>
		private void UpdateDeliveryCnt()
		{
			SqlStmt stmt = new SqlStmt();
			stmt.Execute("SELECT * FROM stop WHERE schdate = {ts '" + maniDate.ToString("yyyy-MM-dd") + " 00:00:00'} ORDER BY dailyseq");
			int dcnt = 0;
			int pcnt = 0;
			string pstop = "P";
			while(stmt.Read())
			{
				if(stmt.fetch("stoptype") == pstop)
				{
                    pcnt++;
				}
				else
				{
                    dcnt++;
				}
			}
			SqlHelper hlpr = new SqlHelper();
			hlpr.Add("delivery",dcnt);
			hlpr.Add("pickups",pcnt);
			stmt.ExecuteNonQuery(hlpr.BuildUpdate("UPDATE manifests","WHERE manidate = {ts '" + maniDate.ToString("yyyy-MM-dd") + " 00:00:00'}"));
			stmt.Close();
		}
		/// <summary>
		/// Chooses the selection from seqno: a negative value selects and scrolls to the last row,
		/// which has the highest dailyseq; zero selects nothing; a positive value selects the row
		/// with that sequence, or nothing if no row has it.
		/// </summary>
		private void RefreshList(int seqno)
		{
			UpdateDeliveryCnt();
			listView1.Items.Clear();
			SqlStmt stmt = new SqlStmt();
			stmt.Execute("SELECT * FROM stop WHERE schdate = {ts '" + maniDate.ToString("yyyy-MM-dd") + " 00:00:00'} ORDER BY dailyseq");
			while(stmt.Read())
			{
				ListViewItem lvi = new ListViewItem();
				if(stmt.fetch("status") == "C")
				{
					lvi.Text = "*";
				}
				else
				{
					lvi.Text = " ";
				}
				int mydailyseq;
				mydailyseq = stmt.fetchInt("dailyseq");
				lvi.Tag = new RouteStop(mydailyseq,stmt.fetchInt("ndx"));
				// Item text is a one-character marker, "*" for status "C" and a space otherwise,
				// followed by the sequence padded to three digits, so a completed stop with
				// dailyseq 7 begins "*007 ".
				lvi.Text = lvi.Text + mydailyseq.ToString("000") + " " + stmt.fetch("custname");
				lvi.SubItems.Add(stmt.fetch("ADDRESS"));
				lvi.SubItems.Add(stmt.fetchInt("PKGS").ToString());
				listView1.Items.Add(lvi);
			}
			stmt.Close();
			if(seqno < 0)
			{
				if(listView1.Items.Count > 0)
				{
					listView1.Items[listView1.Items.Count - 1].Selected = true;
					listView1.EnsureVisible(listView1.Items.Count - 1);
				}
			}
			else if(seqno > 0)
			{
				int cnt = 0;
				foreach(ListViewItem lvi in listView1.Items)
				{
					RouteStop stop;
					stop = (RouteStop)lvi.Tag;
					if(stop.dailySeq == seqno)
					{
						lvi.Selected = true;
						listView1.EnsureVisible(cnt);
						break;
					}
					cnt++;
				}
			}
		}
		private void frmRoute_Load(object sender, System.EventArgs e)
		{
			lblDate.Text = Global.DateToString(maniDate);
			RefreshList(0);
		}
		private void listView1_ItemActivate(object sender, System.EventArgs e)
		{
			if(listView1.SelectedIndices.Count > 0)
			{
				string str = listView1.Items[listView1.SelectedIndices[0]].Text;
				// Reads the sequence back from characters 1 to 3 of the item text, so "*012 ..."
				// gives 12; this holds only below 1000, since 1234 is written as four digits and
				// would be read as 123.
				int dailyseq = Convert.ToInt32(str.Substring(1,3));
				SqlStmt stmt = new SqlStmt();
				stmt.Execute("SELECT * FROM stop WHERE schdate = {ts '" + maniDate.ToString("yyyy-MM-dd") + " 00:00:00'} and dailyseq = " + dailyseq.ToString());
				stmt.Read();
				// The stop type picks the editor, which gets the existing sequence with insertFlag
				// false; afterwards the list is rebuilt with this stop reselected.
				if(stmt.fetch("stoptype") == "P")
				{
					//pickup stop selected resume with pickup stop
					frmPickup frm = new frmPickup();
					frm.maniDate = maniDate;
					frm.dailySeqno = dailyseq;
					frm.insertFlag = false;
					frm.ShowDialog();
					frm.Dispose();
					frm = null;
				}
				else
				{
					frmDeliveryStop frm = new frmDeliveryStop();
					frm.maniDate = maniDate;
					frm.dailySeqno = dailyseq;
					frm.insertFlag = false;
					frm.ShowDialog();
					frm.Dispose();
					frm = null;
				}
				stmt.Close();
				RefreshList(dailyseq);
				Global.FormBringToFront(this);
			}
		}
		private void btnDelivery_Click(object sender, System.EventArgs e)
		{
			frmDeliveryStop frm = new frmDeliveryStop();
			frm.maniDate = maniDate;
			// After this editor closes, RefreshList(-1) selects the last row, the one with the
			// highest sequence.
			frm.dailySeqno = -1;
			frm.insertFlag = false;
			frm.ShowDialog();
			frm.Dispose();
			frm = null;
			RefreshList(-1);
			Global.FormBringToFront(this);
		}

		/// <summary>
		/// Swaps the dailyseq values of the selected stop and the stop above it, matching rows by
		/// ndx; when the first row is selected, nothing is done.
		/// </summary>
		private void btnShiftUp_Click(object sender, System.EventArgs e)
		{
			if(listView1.SelectedIndices.Count > 0)
			{
				int i = listView1.SelectedIndices[0];
				if(i > 0)
				{
					RouteStop selected = (RouteStop)listView1.Items[i].Tag;
					RouteStop adjacent = (RouteStop)listView1.Items[i-1].Tag;
					SqlStmt sql = new SqlStmt();
					// For example, if the selected stop has sequence 5 and ndx 40 and the stop
					// above has 4 and ndx 31, then ndx 31 becomes 5 and ndx 40 becomes 4, and
					// RefreshList(4) selects the moved stop.
					sql.ExecuteNonQuery("UPDATE stop SET dailyseq = " + selected.dailySeq.ToString() + " WHERE ndx = " + adjacent.ndx.ToString());
					sql.ExecuteNonQuery("UPDATE stop SET dailyseq = " + adjacent.dailySeq.ToString() + " WHERE ndx = " + selected.ndx.ToString());
					sql.Close();
					RefreshList(adjacent.dailySeq);
				}
			}
		}

		/// <summary>
		/// Works like the up button but swaps with the stop below; when the last row is selected,
		/// nothing is done.
		/// </summary>
		private void btnShiftDown_Click(object sender, System.EventArgs e)
		{
			if(listView1.SelectedIndices.Count > 0)
			{
				int i = listView1.SelectedIndices[0];
				if(i < (listView1.Items.Count - 1))
				{
					RouteStop selected = (RouteStop)listView1.Items[i].Tag;
					RouteStop adjacent = (RouteStop)listView1.Items[i+1].Tag;
					SqlStmt sql = new SqlStmt();
					sql.ExecuteNonQuery("UPDATE stop SET dailyseq = " + selected.dailySeq.ToString() + " WHERE ndx = " + adjacent.ndx.ToString());
					sql.ExecuteNonQuery("UPDATE stop SET dailyseq = " + adjacent.dailySeq.ToString() + " WHERE ndx = " + selected.ndx.ToString());
					sql.Close();
					RefreshList(adjacent.dailySeq);
				}
			}
		}

		private void btnPickup_Click(object sender, System.EventArgs e)
		{
			frmPickup frm = new frmPickup();
			frm.maniDate = maniDate;
			frm.dailySeqno = -1;
			frm.insertFlag = false;
			frm.ShowDialog();
			frm.Dispose();
			frm = null;
			RefreshList(-1);
			Global.FormBringToFront(this);
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
