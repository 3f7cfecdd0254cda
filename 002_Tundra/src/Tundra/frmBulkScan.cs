/*
 * Lets the user pick a scan status, then takes tracking numbers from the barcode reader or the
 * keypad dialog and saves each one as a row in the scan table. On load the status combo is filled
 * from statuscodes, and guiList is filled in the same order. Both input paths go through
 * ProcessScan. It checks the checksum and the chosen status, and for LOA codes it checks for a
 * three-character loop before it records the scan. The reader runs only while the form is active
 * and is shut down on closing.
 */
namespace Tundra
{
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Data.SqlServerCe;
  using NorleRio;
  using Tundra;

  public partial class frmBulkScan : System.Windows.Forms.Form
  {
    BarCode bc = new BarCode();
    Keypop keybd;
    /// <summary>
    /// Holds the raw guidisplay codes, one per combo item and in the same order, so
    /// cboScanType.SelectedIndex indexes this list directly.
    /// </summary>
    ArrayList guiList = new ArrayList();

    public frmBulkScan() {
      InitializeComponent();
      Global.TransDialog(new Global.LangTrans[] {
                             new Global.LangTrans(lblBuildingScan,"SCAN GLOBAL"),
                             new Global.LangTrans(btnDone,"COMP"),
                             new Global.LangTrans(lblScanType,"TYPE DE SCAN"),
                             new Global.LangTrans(lblTrackingNumbers,"NO DE SUIVI")
                           });
      keybd = new Keypop();
      keybd.Add(txtLoop, Global.GetLang("LOOP ID", "BOUCLE"));
      keybd.Add(txtDetail, Global.GetLang("DETAIL", "DETAIL"));
      bc.InitReader(new System.EventHandler(BarcodeRead));
    }

    private void BarcodeRead(object sender, EventArgs evh) {
      Symbol.Barcode.ReaderData readerData = bc.MyReader.GetNextReaderData();
      if (readerData.Result == Symbol.Results.SUCCESS) {
        ProcessScan(readerData.Text);
        // Re-arms the reader after each successful read so the next barcode raises this handler
        // again.
        bc.StartRead(new System.EventHandler(BarcodeRead));
      }
    }

    private void btnDone_Click(object sender, EventArgs e) {

      this.Close();
      return;
    }

    private void frmBulkScan_Load(object sender, EventArgs e) {
      txtLoop.Text = MyAppSettings.Default.LoopId;
      dtpDate.Value = DateTime.Now;
      SqlStmt s = new SqlStmt();
      s.Execute("SELECT * FROM statuscodes WHERE dropdown = 3 ORDER BY disporder");
      while (s.Read()) {
        string t = s.fetchFull("guidisplay");
        t = t + "      ";
        // Pads the code and then cuts it to exactly six characters, so "LOA" becomes "LOA   ".
        // Every combo entry therefore ends in a fixed-width code that
        // cboScanType_SelectedIndexChanged reads back from the end.
        t = t.Substring(0, 6);
        t = " - " + t;
        cboScanType.Items.Add(s.fetch("description") + t);
        guiList.Add(s.fetchFull("guidisplay"));
      }
      s.Close();
    }

    private void ProcessScan(string scanStr) {
      if (! Global.UPSCheckSum(scanStr)) {
        Global.PlayAlarm(Global.SoundTypes.ERROR);
        MessageBox.Show(Global.GetLang("Please Re-Scan BarCode", "Veuillez scanner encore"), Global.GetLang("Invalid Barcode", "No de suivi invalide"));
        Global.FormBringToFront(this);
        return;
      }

      if (cboScanType.SelectedIndex == -1) {
        Global.PlayAlarm(Global.SoundTypes.ERROR);
        MessageBox.Show(Global.GetLang("Please Select Type First", "Choisir raison avant"), Global.GetLang("Invalid Type", "Raison invalide"));
        Global.FormBringToFront(this);
        return;
      }

      string gui = guiList[cboScanType.SelectedIndex].ToString();
      // The padding keeps Substring from throwing when the code is shorter than three characters.
      if ((gui + "   ").Substring(0, 3) == "LOA") {
        if (txtLoop.Text.Trim().Length != 3) {
          Global.PlayAlarm(Global.SoundTypes.ERROR);
          MessageBox.Show(Global.GetLang("Please Enter Loop ID", "Please Enter Loop ID"), Global.GetLang("Invalid Loop ID", "Boucle invalide"));
          Global.FormBringToFront(this);
          return;
        }
      }

      Global.PlayAlarm(Global.SoundTypes.SUCCESS);
      // Keeps the newest scan on top and caps the list at 21 entries: at 21 entries the oldest is
      // removed before the insert.
      if (lstTracking.Items.Count > 20) {
        lstTracking.Items.RemoveAt(lstTracking.Items.Count - 1);
      }
      lstTracking.Items.Insert(0, scanStr);
      lstTracking.SelectedIndex = 0;

      NorleRio.SqlStmt stmt = new NorleRio.SqlStmt();
      NorleRio.SqlHelper sqlHelper = new NorleRio.SqlHelper();
      sqlHelper.Add("contractid", MyAppSettings.Default.Contract);
      // LOA codes store the typed loop and detail; other codes store the loop from settings and no
      // details.
      if ((gui + "   ").Substring(0, 3) == "LOA") {
        sqlHelper.Add("loopid", this.txtLoop.Text);
        sqlHelper.Add("details", this.txtDetail.Text);
      } else {
        sqlHelper.Add("loopid", MyAppSettings.Default.LoopId);
      }

      sqlHelper.Add("trackno", scanStr);
      sqlHelper.Add("status", gui, true);
      sqlHelper.Add("scantime", DateTime.Now);
      if ((gui + "    ").Substring(0, 4) == "UGVH" || (gui + "   ").Substring(0, 3) == "LOA") {
        sqlHelper.Add("futuredate", this.dtpDate.Value);
      }

      stmt.ExecuteNonQuery(sqlHelper.BuildInsert("INSERT INTO scan"));
      stmt.Close();
      // Locks the status once a scan has been saved, so it can no longer be changed in this form.
      cboScanType.Enabled = false;
    }

    private void cboScanType_SelectedIndexChanged(object sender, EventArgs e) {
      if (cboScanType.SelectedIndex >= 0) {
        // The last six characters are the padded code added in frmBulkScan_Load, so this compares
        // the first three or four characters of that code.
        txtLoop.Enabled = cboScanType.Text.Substring(cboScanType.Text.Length - 6, 3) == "LOA";
        this.dtpDate.Enabled = cboScanType.Text.Substring(cboScanType.Text.Length - 6, 4) == "UGVH" || txtLoop.Enabled;
        this.txtDetail.Enabled = txtLoop.Enabled;
        this.lblDetail.Enabled = txtLoop.Enabled;
        this.lblLoop.Enabled = txtLoop.Enabled;
      }
    }

    private void frmBulkScan_Closing(object sender, CancelEventArgs e) {
      bc.ShutDown();
    }

    private void frmBulkScan_Activated(object sender, EventArgs e) {
      bc.StartRead(new System.EventHandler(BarcodeRead));
    }

    private void frmBulkScan_Deactivate(object sender, EventArgs e) {
      bc.StopRead();
    }

    private void btnKey_Click(object sender, EventArgs e) {
      frmKeyPad dlg = new frmKeyPad();
      dlg.SetCaption("Enter tracking no.");
      DialogResult nRet = dlg.ShowDialog();
      // The entry text is read before Dispose; keyed numbers then pass the same checks as scanned
      // ones in ProcessScan.
      string t = dlg.txtEntry.Text;
      dlg.Dispose();
      dlg = null;
      Global.FormBringToFront(this);
      if (nRet == DialogResult.OK) {
        ProcessScan(t);
      }
    }

    private void txt_KeyPress(object sender, KeyPressEventArgs e) {
      Global.AlphaNumOnly(e);
    }

    private void txt_KeyUp(object sender, KeyEventArgs e) {
      Global.TextBoxToUpper((TextBox)sender);
    }

    private void dtpDate_ValueChanged(object sender, EventArgs e) {
      // Picking a date while the picker is enabled also locks the status choice.
      if (this.dtpDate.Enabled) {
        this.cboScanType.Enabled = false;
      }
    }
  }
}
