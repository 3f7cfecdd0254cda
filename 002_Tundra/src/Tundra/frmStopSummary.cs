/*
 * Reads the stop's customer, signer, info notice, residential flag and stored signature points by
 * stopkey when the form loads, and shows how many of its packages are not voided. A stored
 * signature is decoded with SignatureData into the pad's Lines and redrawn, so new strokes join
 * the old ones. DONE writes the pad's bits and the signer before frmStopUpdate opens. Only a Yes
 * from that dialog closes this form with OK; any other answer leaves it open with the package
 * count read again. Typing in both text boxes is limited to letters, digits and spaces, and the
 * text is turned to capitals after each key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;

using NorleRio;

namespace Tundra
{
	/// <summary>
	/// The delivery stop's completion screen: the stop's customer and package count, the signature
	/// and the signer's name, the residential flag and the info notice. PKG edits the packages;
	/// DONE keeps the signature and signer in the stop and lets frmStopUpdate set the package
	/// statuses and complete the stop, after which this screen closes with OK.
	/// </summary>
	public class frmStopSummary : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set by the caller before the form is shown; every query here selects the stop or its
		/// packages by it.
		/// </summary>
		public int stopkey;
		private Keypop keybd;

		private Label lblSummary;
		private Label lblCust;
		private Label lblPkg;
		private CheckBox chkResi;
		private SignatureControl sigPad;
		private Label lblSigner;
		private MyTextBox txtSigner;
		private Label lblInfo;
		private MyTextBox txtInfo;
		private Button btnPackage;
		private Button btnClear;
		private Button btnDone;
		private Button btnExit;

		public frmStopSummary()
		{
			InitializeComponent();
			Global.TransDialog(new Global.LangTrans[] {
														  new Global.LangTrans(lblSummary,"SOMMAIRE D'ARRET"),
														  new Global.LangTrans(chkResi,"RESIDENTIEL"),
														  new Global.LangTrans(lblSigner,"SIGNE PAR"),
														  new Global.LangTrans(lblInfo,"AVIS INFO"),
														  new Global.LangTrans(btnPackage,"COLIS"),
														  new Global.LangTrans(btnClear,"EFFACER"),
														  new Global.LangTrans(btnDone,"COMP")
													  });
			keybd = new Keypop();
			keybd.Add(txtSigner, Global.GetLang("SIGNED BY","SIGNE PAR"));
			keybd.Add(txtInfo, Global.GetLang("INFO NOTICE","AVIS INFO"));
		}

		private void frmStopSummary_Load(object sender, System.EventArgs e)
		{
			byte[] points = null;
			using (SqlCeCommand cmd = Global.NewCommand("SELECT custname, sigconfirm, infonotice, residential, points FROM stop WHERE stopkey = @stopkey", "@stopkey", stopkey)) {
				using (SqlCeDataReader rdr = cmd.ExecuteReader()) {
					if (rdr.Read()) {
						lblCust.Text = Fetch(rdr, 0);
						txtSigner.Text = Fetch(rdr, 1);
						txtInfo.Text = Fetch(rdr, 2);
						chkResi.Checked = !rdr.IsDBNull(3) && rdr.GetBoolean(3);
						// The buffer holds 1024 bytes, the most SignatureData.GetBytes writes. A
						// shorter column leaves zero padding after the strokes, and the
						// SignatureData constructor ignores anything after its last stroke.
						byte[] buf = new byte[1024];
						if (!rdr.IsDBNull(4) && rdr.GetBytes(4, 0, buf, 0, buf.Length) > 0)
							points = buf;
					}
				}
			}
			RefreshPkgs();

			// a signature taken before is shown again and kept with any strokes added to it
			sigPad.Clear();
			// Bytes that can't be decoded make SignatureData throw, and the pad then starts empty.
			if (points != null) {
				try {
					SignatureData data = new SignatureData(points);
					// The decoded strokes go into the pad's Lines, which SaveSignature tests to
					// decide whether there is a signature to store.
					sigPad.Lines.AddRange(data.Lines);
					sigPad.DrawSignature(points);
				}
				catch {
					sigPad.Clear();
				}
			}
		}

		private void RefreshPkgs()
		{
			SqlStmt sql = new SqlStmt();
			// Only packages whose status isn't VOI are counted.
			lblPkg.Text = "PKG=" + Global.GetPackageCount(sql, stopkey, true).ToString();
			sql.Close();
		}

		// a text column as SqlStmt.fetch gives it
		private static string Fetch(SqlCeDataReader rdr, int ordinal)
		{
			return rdr.IsDBNull(ordinal) ? "" : rdr.GetString(ordinal).TrimEnd();
		}

		// Keeps the signature and signer in the stop; the packages still out for delivery are
		// delivered, and frmStopUpdate takes the exceptions (it resets them when cancelled).
		private void SaveSignature()
		{
			object points = DBNull.Value;
			// With no strokes the points column is set to NULL, which removes any earlier
			// signature.
			if (sigPad.Lines.Count > 0)
				points = sigPad.SignatureBits;
			Global.ExecuteNonQuery("UPDATE stop SET points = @points, sigconfirm = @sigconfirm WHERE stopkey = @stopkey",
				"@points", points, "@sigconfirm", txtSigner.Text.Trim(), "@stopkey", stopkey);
			// Every package still at DES becomes DEL, stamped with the current time.
			Global.ExecuteNonQuery("UPDATE packages SET status = 'DEL', pkgupdatetime = @now WHERE stopkey = @stopkey AND status = 'DES'",
				"@now", DateTime.Now, "@stopkey", stopkey);
		}

		private void btnPackage_Click(object sender, System.EventArgs e)
		{
			frmStopUpdate frm = new frmStopUpdate();
			frm.stopkey = stopkey;
			frm.pickupFlag = false;
			// deliveryInit is set only on this path from PKG, not from DONE.
			frm.deliveryInit = true;
			frm.ShowDialog();
			frm.Dispose();
			frm = null;
			RefreshPkgs();
			Global.FormBringToFront(this);
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			sigPad.Clear();
		}

		private void btnDone_Click(object sender, System.EventArgs e)
		{
			// Saved first, so the signature and the DEL statuses are in the database before
			// frmStopUpdate opens.
			SaveSignature();

			frmStopUpdate frm = new frmStopUpdate();
			frm.stopkey = stopkey;
			frm.pickupFlag = false;
			frm.ResiLocation = chkResi.Checked;
			frm.InfoNotice = txtInfo.Text.Trim();
			DialogResult rc = frm.ShowDialog();
			frm.Dispose();
			frm = null;

			// Only Yes completes the stop; OK, Cancel or closing the dialog keeps this screen
			// open.
			if (rc == DialogResult.Yes) {
				DialogResult = DialogResult.OK;
				return;
			}
			RefreshPkgs();
			Global.FormBringToFront(this);
		}

		private void txt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			Global.AlphaNumOnly(e);
		}

		private void txt_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			Global.TextBoxToUpper((TextBox)sender);
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblSummary = new System.Windows.Forms.Label();
			this.lblCust = new System.Windows.Forms.Label();
			this.lblPkg = new System.Windows.Forms.Label();
			this.chkResi = new System.Windows.Forms.CheckBox();
			this.sigPad = new Tundra.SignatureControl();
			this.lblSigner = new System.Windows.Forms.Label();
			this.txtSigner = new NorleRio.MyTextBox();
			this.lblInfo = new System.Windows.Forms.Label();
			this.txtInfo = new NorleRio.MyTextBox();
			this.btnPackage = new System.Windows.Forms.Button();
			this.btnClear = new System.Windows.Forms.Button();
			this.btnDone = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblSummary
			// 
			this.lblSummary.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblSummary.Location = new System.Drawing.Point(8, 8);
			this.lblSummary.Name = "lblSummary";
			this.lblSummary.Size = new System.Drawing.Size(170, 20);
			this.lblSummary.Text = "STOP SUMMARY";
			// 
			// lblCust
			// 
			this.lblCust.Location = new System.Drawing.Point(8, 30);
			this.lblCust.Name = "lblCust";
			this.lblCust.Size = new System.Drawing.Size(224, 20);
			this.lblCust.Text = "CUSTOMER";
			// 
			// lblPkg
			// 
			this.lblPkg.Location = new System.Drawing.Point(8, 50);
			this.lblPkg.Name = "lblPkg";
			this.lblPkg.Size = new System.Drawing.Size(80, 20);
			this.lblPkg.Text = "PKG=0";
			// 
			// chkResi
			// 
			this.chkResi.Location = new System.Drawing.Point(104, 48);
			this.chkResi.Name = "chkResi";
			this.chkResi.Size = new System.Drawing.Size(128, 20);
			this.chkResi.TabIndex = 1;
			this.chkResi.Text = "RESIDENTIAL";
			// 
			// sigPad
			// 
			this.sigPad.Location = new System.Drawing.Point(4, 72);
			this.sigPad.Name = "sigPad";
			this.sigPad.Size = new System.Drawing.Size(232, 110);
			this.sigPad.TabIndex = 2;
			// 
			// lblSigner
			// 
			this.lblSigner.Location = new System.Drawing.Point(6, 190);
			this.lblSigner.Name = "lblSigner";
			this.lblSigner.Size = new System.Drawing.Size(76, 20);
			this.lblSigner.Text = "SIGNED BY";
			// 
			// txtSigner
			// 
			this.txtSigner.Location = new System.Drawing.Point(84, 188);
			this.txtSigner.MaxLength = 15;
			this.txtSigner.Name = "txtSigner";
			this.txtSigner.Size = new System.Drawing.Size(148, 21);
			this.txtSigner.TabIndex = 3;
			this.txtSigner.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			this.txtSigner.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
			// 
			// lblInfo
			// 
			this.lblInfo.Location = new System.Drawing.Point(6, 218);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(76, 20);
			this.lblInfo.Text = "INFO NOTICE";
			// 
			// txtInfo
			// 
			this.txtInfo.Location = new System.Drawing.Point(84, 216);
			this.txtInfo.MaxLength = 12;
			this.txtInfo.Name = "txtInfo";
			this.txtInfo.Size = new System.Drawing.Size(112, 21);
			this.txtInfo.TabIndex = 4;
			this.txtInfo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			this.txtInfo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_KeyUp);
			// 
			// btnPackage
			// 
			this.btnPackage.Location = new System.Drawing.Point(8, 250);
			this.btnPackage.Name = "btnPackage";
			this.btnPackage.Size = new System.Drawing.Size(72, 20);
			this.btnPackage.TabIndex = 5;
			this.btnPackage.Text = "PKG";
			this.btnPackage.Click += new System.EventHandler(this.btnPackage_Click);
			// 
			// btnClear
			// 
			this.btnClear.Location = new System.Drawing.Point(84, 250);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(72, 20);
			this.btnClear.TabIndex = 6;
			this.btnClear.Text = "CLEAR";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// btnDone
			// 
			this.btnDone.Location = new System.Drawing.Point(160, 250);
			this.btnDone.Name = "btnDone";
			this.btnDone.Size = new System.Drawing.Size(72, 20);
			this.btnDone.TabIndex = 7;
			this.btnDone.Text = "DONE";
			this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(185, 0);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(55, 20);
			this.btnExit.TabIndex = 8;
			this.btnExit.Text = "Exit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// frmStopSummary
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.ControlBox = false;
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnDone);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.btnPackage);
			this.Controls.Add(this.txtInfo);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.txtSigner);
			this.Controls.Add(this.lblSigner);
			this.Controls.Add(this.sigPad);
			this.Controls.Add(this.chkResi);
			this.Controls.Add(this.lblPkg);
			this.Controls.Add(this.lblCust);
			this.Controls.Add(this.lblSummary);
			this.MinimizeBox = false;
			this.Name = "frmStopSummary";
			this.Text = "Parcel TPD";
			this.Load += new System.EventHandler(this.frmStopSummary_Load);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
