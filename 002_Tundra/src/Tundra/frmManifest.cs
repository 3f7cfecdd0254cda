/*
 * Lists the rows of the manifests table, one per date with delivery and pickup counts, lets the
 * user add a manifest for the picked date, and opens a chosen manifest. The constructor builds the
 * controls, applies French captions, sets the picker to today and loads the list through
 * RefreshList. TODAY and NEW both go through btnNew_Click, which asks for confirmation and checks
 * for an existing row before inserting and reloading. Activating a row opens frmRoute modally for
 * that row's date, then reloads the list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Tundra
{
	public class frmManifest : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblManifest;
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.DateTimePicker dateTimePicker;
        private System.Windows.Forms.Button btnToday;
        private System.Windows.Forms.Button btnNew;
        private ColumnHeader columnHeader3;
        private Button btnExit;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.lblManifest = new System.Windows.Forms.Label();
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.btnToday = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblManifest
            // 
            this.lblManifest.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblManifest.Location = new System.Drawing.Point(8, 8);
            this.lblManifest.Name = "lblManifest";
            this.lblManifest.Size = new System.Drawing.Size(172, 16);
            this.lblManifest.Text = "MANIFEST SELECT";
            // 
            // listView
            // 
            this.listView.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listView.Columns.Add(this.columnHeader1);
            this.listView.Columns.Add(this.columnHeader2);
            this.listView.Columns.Add(this.columnHeader3);
            this.listView.Location = new System.Drawing.Point(12, 32);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(216, 172);
            this.listView.TabIndex = 1;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.ItemActivate += new System.EventHandler(this.listView_ItemActivate);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "DATE";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "DEL";
            this.columnHeader2.Width = 50;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "PU";
            this.columnHeader3.Width = 50;
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.Location = new System.Drawing.Point(12, 216);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new System.Drawing.Size(216, 22);
            this.dateTimePicker.TabIndex = 2;
            // 
            // btnToday
            // 
            this.btnToday.Location = new System.Drawing.Point(12, 256);
            this.btnToday.Name = "btnToday";
            this.btnToday.Size = new System.Drawing.Size(88, 20);
            this.btnToday.TabIndex = 3;
            this.btnToday.Text = "TODAY";
            this.btnToday.Click += new System.EventHandler(this.btnToday_Click);
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(136, 256);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(92, 20);
            this.btnNew.TabIndex = 4;
            this.btnNew.Text = "NEW";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(185, 0);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(55, 20);
            this.btnExit.TabIndex = 6;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // frmManifest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.ControlBox = false;
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.btnToday);
            this.Controls.Add(this.dateTimePicker);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.lblManifest);
            this.MinimizeBox = false;
            this.Name = "frmManifest";
            this.Text = "UPS TPD";
            this.ResumeLayout(false);
        }

        public frmManifest()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            Global.TransDialog(new Global.LangTrans[]
                {
                    new Global.LangTrans(this.btnToday, "AUJOURD'HUI"),
                    new Global.LangTrans(this.btnNew, "NOUV"),
                    new Global.LangTrans(this.lblManifest, "CHOIX DE MANIFEST"),
                    new Global.LangTrans(this, "CHOIX DE MANIFEST")
                });
            // 
            // DateTimePicker
            // 
            dateTimePicker.Value = DateTime.Today;
            
            // 
            // Set FullRowSelect for the ListView control.
            listView.FullRowSelect = true;


            RefreshList();
        }

        /// <summary>
        /// Rebuilds the list from scratch after calling Global.CleanUp, reading manifests in date
        /// order so rows appear oldest first.
        /// </summary>
        private void RefreshList()
        {
            Global.CleanUp();
            listView.Items.Clear();

            NorleRio.SqlStmt s = new NorleRio.SqlStmt();
            s.Execute("SELECT * FROM manifests ORDER BY manidate");

            while (s.Read())
            {
                ListViewItem item = new ListViewItem();

                // The raw DateTime goes in Tag so later code reads the real date rather than
                // parsing the formatted text.
                item.Tag = s.fetchDateTime("MANIDATE");
                item.Text = Global.DateToString((DateTime)item.Tag);
                // The "###0" format prints 0 as "0" and 1234 as "1234".
                item.SubItems.Add(s.fetchInt("DELIVERY").ToString("###0"));
                item.SubItems.Add(s.fetchInt("PICKUPS").ToString("###0"));

                listView.Items.Add(item);
            }
            s.Close();
        }

        private void btnNew_Click(object sender, System.EventArgs e)
        {
            TimeSpan ts1 = TimeSpan.FromTicks(DateTime.Today.Ticks);
            TimeSpan ts2 = TimeSpan.FromTicks(dateTimePicker.Value.Ticks);
            // Today minus the picked date, rounded to whole days: a date three days earlier gives
            // 3 (past), three days later gives -3 (future), the same day gives 0.
            int iDays = Convert.ToInt32(ts1.Subtract(ts2).TotalDays);
            string strQuestion;

            if (iDays == 0) strQuestion = "TODAY";
            else if (iDays > 0)
                strQuestion = iDays.ToString(Global.GetLang("###0 day(s) in the past?",
                    "###0 jour(s) dans le passee?"));
            else
            {
                // The future case is negated so the message shows a positive count, e.g. -3
                // becomes "3 day(s) in the future?".
                iDays = -iDays;
                strQuestion = iDays.ToString(Global.GetLang("###0 day(s) in the future?",
                    "###0 jour(s) dans la futur?"));
            }
            strQuestion = Global.GetLang("Create new manifest for ", "Creer un Nouveau manifeste Pour") +
                strQuestion;
            // Button2 makes No the default, so a stray Enter does not create a manifest.
            if (MessageBox.Show(strQuestion,
                Global.GetLang("New Manifest", "Nouveau manifeste"), MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                == DialogResult.Yes)
            {
                NorleRio.SqlStmt s = new NorleRio.SqlStmt();

                // The date is matched as an ODBC timestamp literal at midnight of the picked day;
                // any returned row means that date already has a manifest.
                s.Execute("SELECT manidate FROM manifests WHERE manidate = {ts '" +
                    dateTimePicker.Value.ToString("yyyy-MM-dd") + " 00:00:00'}");

                if (s.Read())
                    MessageBox.Show(Global.GetLang("Manifest already exists for this date.", 
                        "Manifest existe deja pour cette date."), 
                        Global.GetLang("Date Error", "Erreur de date"), MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                else
                {
                    // A new manifest starts with zero pickups and deliveries and is not void.
                    NorleRio.SqlHelper h = new NorleRio.SqlHelper();
                    h.Add("manidate", dateTimePicker.Value);
                    h.Add("pickups", 0);
                    h.Add("delivery", 0);
                    h.Add("void", false);

                    s.ExecuteNonQuery(h.BuildInsert("INSERT INTO manifests"));
                    RefreshList();
                }
                s.Close();
            }

        }

        private void btnToday_Click(object sender, System.EventArgs e)
        {
            dateTimePicker.Value = DateTime.Today;
            // TODAY only moves the picker back to today, then reuses the NEW path so the same
            // confirmation and duplicate check apply.
            btnNew_Click(sender, e);
        }

        private void listView_ItemActivate(object sender, System.EventArgs e)
        {
            if (listView.SelectedIndices.Count > 0)
            {
                // Launch the next form...
                frmRoute f = new frmRoute();
                // The first selected row's Tag supplies the date handed to the route form.
                f.maniDate = (DateTime)listView.Items[
                    listView.SelectedIndices[0]].Tag;
                f.ShowDialog();
                f.Dispose();
                f = null;
                // The list is reloaded after the modal form closes so the rows show the table's
                // current contents.
                RefreshList();
                Global.FormBringToFront(this);
            }
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
