/*
 * Runs a customer search and returns the chosen customer's index to whoever showed the form. FIND
 * runs a name-prefix query through SqlStmt and fills the list with name and address, storing each
 * row's ndx in the item's Tag. Activating an item copies that Tag into selectedNdx, sets
 * DialogResult to Yes and closes the form; Exit closes without changing selectedNdx. On load the
 * constructor translates the labels and column headers for French and attaches Keypop to the
 * search box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe ;
using Symbol.Barcode;
using NorleRio;

namespace Tundra
{
	/// <summary>
	/// Lets the user search the customers by name and pick one.
	/// </summary>
	public class frmCustList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.Label lblCustList;
		private System.Windows.Forms.Label lblSearch;
		private System.Windows.Forms.Button btnFind;
		public NorleRio.MyTextBox txtSearch;
		private System.Windows.Forms.ListView listView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Button btnExit;
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Set to -1 when the form loads and replaced only when an item is activated, so -1 after
		/// closing means that no customer was picked.
		/// </summary>
		public int selectedNdx;

		private Keypop keybd;
		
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
		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.lblCustList = new System.Windows.Forms.Label();
			this.lblSearch = new System.Windows.Forms.Label();
			this.txtSearch = new NorleRio.MyTextBox();
			this.btnFind = new System.Windows.Forms.Button();
			this.listView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.btnExit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblCustList
			// 
			this.lblCustList.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblCustList.Location = new System.Drawing.Point(8, 8);
			this.lblCustList.Name = "lblCustList";
			this.lblCustList.Size = new System.Drawing.Size(124, 20);
			this.lblCustList.Text = "CUSTOMER LIST";
			// 
			// lblSearch
			// 
			this.lblSearch.Location = new System.Drawing.Point(10, 33);
			this.lblSearch.Name = "lblSearch";
			this.lblSearch.Size = new System.Drawing.Size(66, 20);
			this.lblSearch.Text = "SEARCH";
			// 
			// txtSearch
			// 
			this.txtSearch.Location = new System.Drawing.Point(76, 33);
			this.txtSearch.MaxLength = 25;
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.Size = new System.Drawing.Size(93, 21);
			this.txtSearch.TabIndex = 2;
			// 
			// btnFind
			// 
			this.btnFind.Location = new System.Drawing.Point(176, 33);
			this.btnFind.Name = "btnFind";
			this.btnFind.Size = new System.Drawing.Size(60, 20);
			this.btnFind.TabIndex = 3;
			this.btnFind.Text = "FIND";
			this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
			// 
			// listView
			// 
			this.listView.Activation = System.Windows.Forms.ItemActivation.TwoClick;
			this.listView.Columns.Add(this.columnHeader1);
			this.listView.Columns.Add(this.columnHeader2);
			this.listView.Location = new System.Drawing.Point(4, 64);
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(232, 200);
			this.listView.TabIndex = 6;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.ItemActivate += new System.EventHandler(this.listView_ItemActivate);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "NAME";
			this.columnHeader1.Width = 86;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "ADDRESS";
			this.columnHeader2.Width = 123;
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(185, 0);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(55, 20);
			this.btnExit.TabIndex = 9;
			this.btnExit.Text = "Exit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// frmCustList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.ControlBox = false;
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.listView);
			this.Controls.Add(this.btnFind);
			this.Controls.Add(this.txtSearch);
			this.Controls.Add(this.lblSearch);
			this.Controls.Add(this.lblCustList);
			this.MinimizeBox = false;
			this.Name = "frmCustList";
			this.Text = "Contoso TPD";
			this.Load += new System.EventHandler(this.frmCustList_Load);
			this.ResumeLayout(false);
		}
		#endregion

		public frmCustList()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// Localize the Screen
			Global.TransDialog(new Global.LangTrans[] {
				new Global.LangTrans(lblCustList, "LISTE DE CLIENTS"),
				new Global.LangTrans(lblSearch, "CHERCHE"),
			});
			if (MyAppSettings.Default.LanguageCode == Global.LanguageCodes.FRENCH_CANADA)
			{
				listView.Columns[0].Text = "NOM";
				listView.Columns[1].Text= "ADRESSE";
			}
			this.listView.FullRowSelect = true;

			this.keybd = new Keypop();
			this.keybd.Add(this.txtSearch, Global.GetLang("SEARCH", "CHERCHE"));
		}

		/// <summary>
		/// Clears the list before the query runs, so a query that returns no rows leaves the list
		/// empty. Each row must provide ndx, name and address columns.
		/// </summary>
		private void RefreshList(string sqlStr)
		{
			SqlStmt sql = new SqlStmt();

			this.listView.Items.Clear();
			sql.Execute(sqlStr);
			while (sql.Read())
			{	
				ListViewItem item = new ListViewItem();

				item.Tag = sql.fetchInt("ndx");
				item.Text = sql.fetch("name");
				item.SubItems.Add(sql.fetch("address"));
                
				this.listView.Items.Add(item);
			}
			sql.Close();
		}

		private void frmCustList_Load(object sender, System.EventArgs e)
		{
			this.selectedNdx = -1;
		}

		private void listView_DoubleClick(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Matches names that begin with the search text, sorted by name. Single quotes are
		/// doubled, so "O'Brien" becomes LIKE 'O''Brien%'. An empty search box gives LIKE '%',
		/// which lists every customer with a non-null name.
		/// </summary>
		public void RefreshCust()
		{
			RefreshList(
				"SELECT * FROM customer WHERE name LIKE '" +
				this.txtSearch.Text.Replace("'", "''") +
				"%' ORDER BY name");
		}

		private void btnFind_Click(object sender, System.EventArgs e)
		{
			RefreshCust();
		}

		private void listView_ItemActivate(object sender, System.EventArgs e)
		{			
			if (listView.SelectedIndices.Count > 0)
			{
				// The index comes from the first selected item's Tag, which RefreshList set from
				// ndx.
				this.selectedNdx = (int)listView.Items[listView.SelectedIndices[0]].Tag;
				this.DialogResult = DialogResult.Yes;
				this.Close();
			}
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

	}
}
