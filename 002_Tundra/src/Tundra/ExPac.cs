/*
 * A dialog that captures either an exchange return label or a pack-and-collect box type, depending
 * on the public Exchange flag. Input can be typed, with Keypop pop-ups and alphanumeric upper-case
 * filtering, or scanned. Both paths go through Validate, which checks the length and code for the
 * current mode and reports errors with a sound and a message box. The barcode reader is set up in
 * the constructor, armed on Activated, stopped on Deactivate and shut down on Closing. Done sets
 * DialogResult.Yes only when the trimmed text passes Validate; Cancel closes with Cancel.
 */
namespace Tundra
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Plain holder for the two ints passed to its constructor, kept in public mutable fields.
    /// </summary>
    public class RouteStop
    {
        public int dailySeq;
        public int ndx;

        public RouteStop(int dailySeq, int ndx)
        {
            this.dailySeq = dailySeq;
            this.ndx = ndx;
        }
    }

    /// <summary>
    /// Summary description for frmExPac.
    /// </summary>
    public class frmExPac : System.Windows.Forms.Form
    {
        /// <summary>
        /// Must be set before the form loads: Load reads it once to pick the title, prompts and
        /// MaxLength, while Validate reads it on every check.
        /// </summary>
        public bool Exchange;
        public System.Windows.Forms.Label lblTrackNo;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnDone;
        public NorleRio.MyTextBox txtRemarks;
        private System.Windows.Forms.Label lblRemarks;
        private System.Windows.Forms.Label lblTitle;
        private Keypop keybd;
        private System.Windows.Forms.Label lblScan;
        public NorleRio.MyTextBox txtReturnLbl;
        private System.Windows.Forms.Label lblInstruction;
        private NorleRio.BarCode bc = new NorleRio.BarCode();

        public frmExPac()
        {
            // Keypop registration and reader setup come after InitializeComponent because both
            // need the text boxes and handlers to exist.
            InitializeComponent();
            keybd = new Keypop();
            keybd.Add(txtRemarks, "REMARKS");
            keybd.Add(txtReturnLbl, "ENTER VALUE");
            bc.InitReader(new System.EventHandler(BarcodeRead));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInstruction = new System.Windows.Forms.Label();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnDone = new System.Windows.Forms.Button();
            this.lblRemarks = new System.Windows.Forms.Label();
            this.lblTrackNo = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblScan = new System.Windows.Forms.Label();
            this.txtReturnLbl = new NorleRio.MyTextBox();
            this.txtRemarks = new NorleRio.MyTextBox();

            this.SuspendLayout();
            // 
            // lblInstruction
            //
            this.lblInstruction.Location = new System.Drawing.Point(10, 50);
            this.lblInstruction.Name = "lblInstruction";
            this.lblInstruction.Size = new System.Drawing.Size(222, 113);
            this.lblInstruction.Text = "Unless instructions inside package say otherwise, deliver this exchange package only if given a like item to be returned..... ";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(20, 259);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 20);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "CANCEL";
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(148, 259);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(72, 20);
            this.btnDone.TabIndex = 3;
            this.btnDone.Text = "DONE";
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);

            // 
            // lblRemarks
            // 
            this.lblRemarks.Location = new System.Drawing.Point(20, 206);
            this.lblRemarks.Name = "lblRemarks";
            this.lblRemarks.Size = new System.Drawing.Size(100, 20);
            this.lblRemarks.Text = "REMARKS";
            // 
            // lblTrackNo
            // 
            this.lblTrackNo.Location = new System.Drawing.Point(20, 30);
            this.lblTrackNo.Name = "lblTrackNo";
            this.lblTrackNo.Size = new System.Drawing.Size(200, 20);
            this.lblTrackNo.Text = "1Z";
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(8, 8);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(164, 20);
            this.lblTitle.Text = "EXCHANGE PACKAGE";
            // 
            // lblScan
            //		
            this.lblScan.Location = new System.Drawing.Point(20, 163);
            this.lblScan.Name = "lblScan";
            this.lblScan.Size = new System.Drawing.Size(100, 20);
            this.lblScan.Text = "RETURN LABEL";
            // 
            // txtReturnLbl
            // 
            this.txtReturnLbl.HideSelection = false;
            this.txtReturnLbl.Location = new System.Drawing.Point(20, 179);
            this.txtReturnLbl.MaxLength = 18;
            this.txtReturnLbl.Name = "txtReturnLbl";
            this.txtReturnLbl.Size = new System.Drawing.Size(200, 21);
            this.txtReturnLbl.TabIndex = 0;
            this.txtReturnLbl.KeyPress += new KeyPressEventHandler(this.txt_KeyPress);
            this.txtReturnLbl.KeyUp += new KeyEventHandler(this.txt_KeyUp);
            // 
            // txtRemarks
            // 
            this.txtRemarks.HideSelection = false;
            this.txtRemarks.Location = new System.Drawing.Point(20, 222);
            this.txtRemarks.MaxLength = 15;
            this.txtRemarks.Name = "txtRemarks";
            this.txtRemarks.Size = new System.Drawing.Size(200, 21);
            this.txtRemarks.TabIndex = 1;
            this.txtRemarks.KeyPress += new KeyPressEventHandler(this.txt_KeyPress);
            this.txtRemarks.KeyUp += new KeyEventHandler(this.txt_KeyUp);
            // 
            // frmExPac
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.ControlBox = false;
            this.Controls.Add(this.txtReturnLbl);
            this.Controls.Add(this.lblScan);
            this.Controls.Add(this.lblInstruction);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.txtRemarks);
            this.Controls.Add(this.lblRemarks);
            this.Controls.Add(this.lblTrackNo);
            this.MinimizeBox = false;
            this.Name = "frmExPac";
            this.Text = "DALSALOR TPD";
            this.Deactivate += new System.EventHandler(this.frmExPac_Deactivate);
            this.Load += new System.EventHandler(this.frmExPac_Load);
            this.Activated += new System.EventHandler(this.frmExPac_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmExPac_Closing);
            this.ResumeLayout(false);
        }
        #endregion
        /// <summary>
        /// The MaxLength values, 18 and 9, match the exact lengths Validate demands in each mode,
        /// so typed input cannot exceed a valid code.
        /// </summary>
        private void frmExPac_Load(object sender, System.EventArgs e)
        {
            if (Exchange)
            {
                lblTitle.Text = "EXCHANGE PACKAGE";
                lblScan.Text = "RETURN LABEL";
                lblInstruction.Text = Properties.Resources.msgExchangeInstructions;
                txtReturnLbl.MaxLength = 18;
            }
            else
            {
                lblTitle.Text = "PACK AND COLLECT";
                lblScan.Text = "BOX TYPE";
                lblInstruction.Text = Properties.Resources.msgPackCollectInstructions;
                txtReturnLbl.MaxLength = 9;
            }
        }

        /// <summary>
        /// Re-arms the reader each time the form becomes active; Deactivate stops it again, so the
        /// reader is stopped while the form is inactive.
        /// </summary>
        private void frmExPac_Activated(object sender, System.EventArgs e)
        {
            bc.StartRead(new System.EventHandler(BarcodeRead));
        }

        private void frmExPac_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bc.ShutDown();
        }

        private void frmExPac_Deactivate(Object sender, System.EventArgs e)
        {
            bc.StopRead();
        }

        /// <summary>
        /// Only a SUCCESS result is processed and re-arms the read. On any other result this
        /// handler does not call StartRead, so scanning resumes only on the next Activated.
        /// </summary>
        void BarcodeRead(Object sender, System.EventArgs evh)
        {
            Symbol.Barcode.ReaderData b = bc.MyReader.GetNextReaderData();
            if (b.Result == Symbol.Results.SUCCESS)
            {
                ProcessScan(b.Text);
                bc.StartRead(new System.EventHandler(BarcodeRead));
            }
        }

        /// <summary>
        /// Validate trims only its own copy, so the box receives the scan as read, spaces included.
        /// An invalid scan leaves the box unchanged; the error was already shown inside Validate.
        /// </summary>
        void ProcessScan(string scanStr)
        {
            if (Validate(scanStr))
            {
                Global.PlayAlarm(Global.SoundTypes.SUCCESS);
                txtReturnLbl.Text = scanStr;
            }
        }

        bool Validate(string scanStr)
        {
            bool success = true;
            scanStr = scanStr.Trim();

            if (Exchange)
            {
                // The || short-circuits, so the checksum runs only on 18-character input. For
                // example, a 17-character scan fails on length alone and returns false after the
                // error sound and message.
                if (scanStr.Length != 18 || !Global.DALSALORCheckSum(scanStr))
                {
                    Global.PlayAlarm(Global.SoundTypes.ERROR);
                    MessageBox.Show("Invalid Return Label", "Invalid Barcode", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                    // Puts the form back in front after the message box has closed.
                    Global.FormBringToFront(this);
                    success = false;
                }
            }
            else
            {
                if (scanStr.Length != 9 || !Global.ValidBoxType(scanStr))
                {
                    Global.PlayAlarm(Global.SoundTypes.ERROR);
                    MessageBox.Show("Invalid Box Type", "Invalid Barcode", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                    Global.FormBringToFront(this);
                    success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// Trimming into the box first makes the stored text match what was validated. On failure
        /// the dialog stays open with no result set.
        /// </summary>
        private void btnDone_Click(object sender, System.EventArgs e)
        {
            txtReturnLbl.Text = txtReturnLbl.Text.Trim();
            if (Validate(txtReturnLbl.Text))
                this.DialogResult = DialogResult.Yes;
        }

        // prohibit certain characters
        private void txt_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Global.AlphaNumOnly filters each key press for both text boxes.
            Global.AlphaNumOnly(e);
        }

        // convert to the right case
        private void txt_KeyUp(object sender, KeyEventArgs e)
        {
            // Upper-cases the whole box after each key release.
            Global.TextBoxToUpper((TextBox)sender);
        }
    }
}
