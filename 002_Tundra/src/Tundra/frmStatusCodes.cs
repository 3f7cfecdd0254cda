/*
 * Modal picker for a status code. Load reads the statuscodes rows whose dropdown equals statType,
 * in disporder order, and preselects the row matching statusCode. OK, or activating a row, writes
 * the selected row's code back to statusCode and closes with OK. Cancel closes without changing
 * it. Callers set statType and statusCode before showing the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.ComponentModel;
using NorleRio;

namespace Tundra
{
	public class frmStatusCodes : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView listView;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblSelect;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;

		/// <summary>
		/// Value compared with the dropdown column. The value 1 also hides the DEL code.
		/// </summary>
		public int statType;
		/// <summary>
		/// On entry, the code to preselect. After OK, the code that was chosen.
		/// </summary>
		public string statusCode;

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
			this.listView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblSelect = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.Activation = System.Windows.Forms.ItemActivation.TwoClick;
			this.listView.Columns.Add(this.columnHeader1);
			this.listView.Columns.Add(this.columnHeader2);
			this.listView.Location = new System.Drawing.Point(4, 40);
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(232, 140);
			this.listView.TabIndex = 0;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.ItemActivate += new System.EventHandler(this.listView_ItemActivate);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "DESCRIPTION";
			this.columnHeader1.Width = 135;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "CODE";
			this.columnHeader2.Width = 80;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(12, 192);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 20);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(156, 192);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 20);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "CANCEL";
			// 
			// lblSelect
			// 
			this.lblSelect.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblSelect.Location = new System.Drawing.Point(8, 8);
			this.lblSelect.Name = "lblSelect";
			this.lblSelect.Size = new System.Drawing.Size(216, 20);
			this.lblSelect.Text = "SELECT STATUS CODE";
			// 
			// frmStatusCodes
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.ControlBox = false;
			this.Controls.Add(this.lblSelect);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.listView);
			this.MinimizeBox = false;
			this.Name = "frmStatusCodes";
			this.Text = "DALSALOR TPD";
			this.Load += new System.EventHandler(this.frmStatusCodes_Load);
			this.ResumeLayout(false);
		}
		#endregion

		public frmStatusCodes()
		{
			InitializeComponent();
			Global.TransDialog(new Global.LangTrans[] {
															new Global.LangTrans(btnCancel,"ANNULER"),
															new Global.LangTrans(lblSelect,"Selectionner code")
														  });
			listView.FullRowSelect = true;
		}

		private void frmStatusCodes_Load(object sender, System.EventArgs e)
		{
			RefreshList();
		}

		private void RefreshList()
		{
			System.Windows.Forms.ListViewItem li;
			SqlStmt sql = new SqlStmt();

			sql.Execute("SELECT * FROM statuscodes WHERE dropdown = " + statType.ToString() + " ORDER BY disporder");
			listView.Items.Clear();
			while (sql.Read()) 
			{
				// With statType 1, a row whose guidisplay is DEL is skipped entirely.
				if (statType == 1 && sql.fetchFull("guidisplay") == "DEL")
					continue;	//Don't show these
				li = new ListViewItem();
				// The tag keeps the full code so btnOK_Click can return it without reading the
				// displayed columns.
				li.Tag = sql.fetchFull("guidisplay");
				if ((string)li.Tag == statusCode) 
				{
					li.Selected = true;
				}
				li.Text = sql.fetch("description");
				li.SubItems.Add(sql.fetchFull("guidisplay"));
				listView.Items.Add(li);
			}
			sql.Close();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// With no selection, the dialog stays open with a message and statusCode is left
			// unchanged.
			if (listView.SelectedIndices.Count>0) 
			{
				statusCode = (string)listView.Items[listView.SelectedIndices[0]].Tag;
				DialogResult = DialogResult.OK;
			}
			else 
				MessageBox.Show(Global.GetLang("Please select a valid status","Veuillez choisir un statut valide"));
		}

		private void listView_ItemActivate(object sender, System.EventArgs e)
		{
			// Activating a row (two clicks, as set in InitializeComponent) acts the same as OK.
			btnOK_Click(sender,e);
		}
	}
}
