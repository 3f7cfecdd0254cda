/*
 * Shows an on-screen keypad of image buttons under a text box and edits the box's text from button
 * clicks. Typed keys pass through a filter chosen by entryType. Callers set lower and entryType,
 * may call SetCaption, show the form, and read txtEntry after Ok. The Ok and Cancel buttons close
 * the form through their DialogResult. The keypad is built when the form loads, so its rows
 * follow lower and entryType as the caller set them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using NorleRio;
using System.Reflection;

namespace Tundra
{
    public class frmKeyPad : Form
	{
        private System.ComponentModel.IContainer components = null;
        private MainMenu mainMenu1;
        public TextBox txtEntry;
        private Button btnOk;
        private Button btnCancel;
        //Parameters
        public bool lower;
        /// <summary>
        /// Chooses both the keypad rows and the typed-key filter. NUMERIC drops the letter rows,
        /// and POSTAL ignores space and dot from the keypad.
        /// </summary>
        public Keypop.EntryType entryType;
        SIPControl sipImage;
        //vars
        bool ShiftPress;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.txtEntry = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtEntry
            // 
            this.txtEntry.Location = new System.Drawing.Point(20, 4);
            this.txtEntry.Name = "txtEntry";
            this.txtEntry.Size = new System.Drawing.Size(200, 21);
            this.txtEntry.TabIndex = 0;
            this.txtEntry.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtEntry_KeyUp);
            this.txtEntry.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEntry_KeyPress);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(20, 245);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 20);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "&Ok";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(148, 245);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 20);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            // 
            // frmKeyPad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtEntry);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "frmKeyPad";
            this.Text = "frmKeyPad";
            this.Load += new System.EventHandler(this.frmKeyPad_Load);
            this.ResumeLayout(false);

        }
        #endregion

        public frmKeyPad()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            Global.LangTrans[] CConv ={ new Global.LangTrans(btnCancel, "Annuler") };
            Global.TransDialog(CConv);
            ShiftPress = false;
        }

        private void frmKeyPad_Load(object sender, EventArgs e)
        {
            SetupImageSIP();
        }

        #region SIP IMAGES
        private System.Drawing.Bitmap LoadImage(string imageName)
        {
            // Loads a bitmap embedded in this assembly under the "Tundra.Images." prefix. If the
            // name doesn't match a resource, a null stream reaches the Bitmap constructor.
            return new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Tundra.Images." + imageName));
        }

        private void SetupImageSIP()
        {
            sipImage = new SIPControl();
            Bitmap blank = LoadImage("key.bmp");
            Bitmap blankdn = LoadImage("key_dn.bmp");
            Bitmap spaceImage = LoadImage("keyspace.bmp");
            Bitmap spacedn = LoadImage("keyspace_dn.bmp");
            Bitmap blankbig = LoadImage("keybig.bmp");
            Bitmap blankdnbig = LoadImage("keybig_dn.bmp");
            Bitmap bk = LoadImage("keybksp.bmp");
            Bitmap bkdn = LoadImage("keybksp_dn.bmp");
            // The keypad starts 27 units down, passed through YFactor, which places it below the
            // text box (that box sits at y 4 with height 21). It ends above the Ok and Cancel
            // buttons at y 245.
            int yStart = SIPControl.YFactor(27);
            sipImage.Location = new Point(SIPControl.XFactor(0), yStart);
            sipImage.Size = new Size(SIPControl.XFactor(240), SIPControl.YFactor(218));
            // All rows share this width. The row's third argument steps 0, 26, 52, 78, 104, 130,
            // then 162 and 188.
            int keyWidth = 17;
            // Letter rows A to Y appear for every entry type except NUMERIC. Z sits in the sixth
            // row with the symbols.
            if (entryType != Keypop.EntryType.NUMERIC)
            {
                ButtonRow r1 = new ButtonRow(new string[] { "A", "B", "C", "D", "E" }, keyWidth, 0);
                r1.Space = 1;
                foreach (KeyButton b in r1.Buttons)
                {
                    b.Image = blank;
                    b.ImageDown = blankdn;
                }
                sipImage.Rows.Add(r1);
                ButtonRow r2 = new ButtonRow(new string[] { "F", "G", "H", "I", "J" }, keyWidth, 26);
                r2.Space = 1;
                foreach (KeyButton b in r2.Buttons)
                {
                    b.Image = blank;
                    b.ImageDown = blankdn;
                }
                sipImage.Rows.Add(r2);
                ButtonRow r3 = new ButtonRow(new string[] { "K", "L", "M", "N", "O" }, keyWidth, 52);
                r3.Space = 1;
                foreach (KeyButton b in r3.Buttons)
                {
                    b.Image = blank;
                    b.ImageDown = blankdn;
                }
                sipImage.Rows.Add(r3);
                ButtonRow r4 = new ButtonRow(new string[] { "P", "Q", "R", "S", "T" }, keyWidth, 78);
                r4.Space = 1;
                foreach (KeyButton b in r4.Buttons)
                {
                    b.Image = blank;
                    b.ImageDown = blankdn;
                }
                sipImage.Rows.Add(r4);
                ButtonRow r5 = new ButtonRow(new string[] { "U", "V", "W", "X", "Y" }, keyWidth, 104);
                r5.Space = 1;
                foreach (KeyButton b in r5.Buttons)
                {
                    b.Image = blank;
                    b.ImageDown = blankdn;
                }
                sipImage.Rows.Add(r5);
            }
            ButtonRow r6;
            // The sixth row has three forms. With lower set, it is Z, dot, space, Bksp and Shft,
            // even for NUMERIC, because lower is tested first. NUMERIC alone gets only Bksp. Any
            // other case gets Z, dot, space and Bksp.
            if (lower)
                r6 = new ButtonRow(new string[] { "Z", ".", " ", "Bksp", "Shft" }, keyWidth, 130);
            else if (entryType == Keypop.EntryType.NUMERIC)
                r6 = new ButtonRow(new string[] { "Bksp" }, keyWidth, 130);
            else
            r6 = new ButtonRow(new string[] {"Z", ".", " ", "Bksp"}, keyWidth, 130);
            r6.Space = 1;
            foreach (KeyButton b in r6.Buttons)
            {
                b.Image = blank;
                b.ImageDown = blankdn;
            }
            sipImage.Rows.Add(r6);
            ButtonRow r7 = new ButtonRow(new string[] { "0", "1", "2", "3", "4" }, keyWidth, 162);
            r7.Space = 1;
            foreach (KeyButton b in r7.Buttons)
            {
                b.Image = blank;
                b.ImageDown = blankdn;
            }
            sipImage.Rows.Add(r7);
            ButtonRow r8 = new ButtonRow(new string[] { "5", "6", "7", "8", "9" }, keyWidth, 188);
            r8.Space = 1;
            foreach (KeyButton b in r8.Buttons)
            {
                b.Image = blank;
                b.ImageDown = blankdn;
            }
            sipImage.Rows.Add(r8);
            // HOOK UI
            sipImage.ButtonClick +=new ButtonClickEventHandler(sipFull_ButtonClick);
            Controls.Add(sipImage);

        }
        #endregion

        public void SetCaption(string cap)
        {
            this.Text = cap;

        }

        #region SIP EVENTS
        /// <summary>
        /// The button's text picks the action. Bksp, Del and Shft are commands, POSTAL mode drops
        /// space and dot, and any other text is appended as shown on the key.
        /// </summary>
        private void sipFull_ButtonClick(object sender, ButtonClickEventArgs e)
        {
            if (e.Button.Text == "Bksp")
            {
                // backspace special
                if (txtEntry.Text.Length>0)  // have to have something
                {
                    // Backspace removes from just before the cursor. With the cursor at 3 in
                    // "ABCDE" and nothing selected, Remove(2, 1) gives "ABDE" and the cursor moves
                    // to 2. With a selection, the span starts one character earlier and covers the
                    // selection plus that character.
                    int bksp = txtEntry.SelectionStart;
                    if (bksp > 0)
                    {
                        txtEntry.Text = txtEntry.Text.Remove(txtEntry.SelectionStart - 1, txtEntry.SelectionLength + 1);
                        bksp--;
                        if (bksp >= txtEntry.Text.Length)
                            txtEntry.Select(txtEntry.Text.Length, 0);
                        else
                            txtEntry.Select(bksp, 0);
                    }
                    else  // cursor is at start
                    {
                        // With the cursor at the start, nothing precedes it, so the last character
                        // goes instead: "ABC" becomes "AB".
                        txtEntry.Text = txtEntry.Text.Remove(txtEntry.Text.Length - 1, 1);
                    }
                }
            }
            else if (e.Button.Text == "Del")
            {
                // delete at the cursor, not when blank
                if (txtEntry.Text.Length > 0)
                {
                    // Delete removes the selection, or one character at the cursor when nothing is
                    // selected. With the cursor already at the end, nothing changes. When the
                    // cursor was at 0, no Select call follows.
                    int delkey = txtEntry.SelectionStart;
                    if (delkey < txtEntry.Text.Length)
                    {
                        txtEntry.Text = txtEntry.Text.Remove(txtEntry.SelectionStart, txtEntry.SelectionLength > 0 ? txtEntry.SelectionLength : 1);
                        if (delkey > 0)
                        {
                            if (delkey >= txtEntry.Text.Length)
                                txtEntry.Select(txtEntry.Text.Length, 0);
                            else
                                txtEntry.Select(delkey, 0);
                        }
                    }
                }
            }
            else if (e.Button.Text == "Shft")
            {
                // Shft adds no text. It only sets ShiftPress, and only in lower mode.
                if (lower) ShiftPress = true;
            }
            else if (entryType == Keypop.EntryType.POSTAL && (e.Button.Text == " " || e.Button.Text == "."))
            {}
            else // normal character
            {
                // Keypad characters always go at the end of the text, not at the cursor. At
                // MaxLength the character is dropped and a failure sound plays, and the cursor
                // moves to the end either way.
                if (txtEntry.Text.Length < txtEntry.MaxLength)
                    txtEntry.Text += e.Button.Text;
                else
                    Global.PlayAlarm(Global.SoundTypes.FAIL);
                txtEntry.Select(txtEntry.Text.Length, 0);
            }
        }
        #endregion

        #region MISC FUNCTIONS

        /// <summary>
        /// Convert to upper
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtEntry_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Outside lower mode, the text is upper-cased after each key release. Keypad letters
            // are already capitals.
            if (!this.lower) Global.TextBoxToUpper((TextBox)sender);
        }

        /// <summary>
        /// Key Press event filter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtEntry_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Typed keys are filtered by entry type. Keypad clicks set Text directly and so skip
            // these filters.
            if (this.entryType == Keypop.EntryType.POSTAL)
                Global.PostalEntry(e);
            else if (this.entryType == Keypop.EntryType.NUMERIC)
                Global.NumOnly(e);
            else
                Global.AlphaNumOnly(e);
        }
        #endregion

    }
}
