/*
 * Attaches a pop-up keypad to registered text boxes. Each Add call stores a box's settings in a
 * list and hooks the box's double-click. The handler then finds the sender in that list and sets
 * up a frmKeyPad dialog from the stored settings. On OK, the dialog's text is copied back into the
 * box and passed to the optional callback, and focus returns to the box.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using NorleRio;

namespace Tundra
{

	public class Keypop
	{
		public delegate void CallbackDelegate(string text);

		/// <summary>
		/// Holds the settings for one registered control. entryLen is copied from the box's
		/// MaxLength when Add runs, so a later MaxLength change is not seen by the keypad.
		/// </summary>
		public struct KeyPopup
		{
			public System.Windows.Forms.Control ctrl;
			public bool passFlag;
			public string text;
			public int entryLen;
			public EntryType entryType;
			public bool lowerCase;
			public CallbackDelegate _callback;
			public CallbackDelegate CallBack {
				get{ return _callback;
				}
			}
			public KeyPopup(System.Windows.Forms.Control ctrl, string text, bool pass, int len, bool lower, CallbackDelegate callback)
			{
				passFlag = pass;
				this.ctrl = ctrl;
				this.text = text;
				this.entryLen = len;
				this.entryType = Keypop.EntryType.NORMAL;
				this.lowerCase = lower;
				this._callback = callback;
			}
		}
		public enum EntryType {NORMAL, POSTAL, NUMERIC}

		private ArrayList ctrls = new ArrayList();

		/// <summary>
		/// Registering the same box twice attaches the handler twice, so one double-click runs the
		/// popup twice, both times with the first stored entry's settings.
		/// </summary>
		public void Add(NorleRio.MyTextBox ctrl, string text, bool pass, bool lowerC, CallbackDelegate callback)
		{
			ctrl.MyDoubleClick += new System.EventHandler(TextBox_Popup);
			ctrls.Add(new KeyPopup(ctrl, text, pass, ctrl.MaxLength, lowerC, callback));
		}

		/// <summary>
		/// The shorter overloads default the callback to null and the password and lower-case flags
		/// to false.
		/// </summary>
		public void Add(NorleRio.MyTextBox ctrl, string text, bool pass, bool lowerC)
		{
			this.Add(ctrl, text, pass, lowerC, null);
		}

		public void Add(NorleRio.MyTextBox ctrl, string text, bool pass)
		{
			this.Add(ctrl, text, pass, false);
		}

		public void Add(NorleRio.MyTextBox ctrl, string text)
		{
			this.Add(ctrl, text, false, false);
		}

		private void TextBox_Popup(object sender, System.EventArgs e)
		{
            frmKeyPad keypad = new frmKeyPad();
            System.Windows.Forms.Control ctrl = null;
            CallbackDelegate callback = null;

			foreach(KeyPopup ele in ctrls)
			{
				if(sender == ele.ctrl)
				{
					keypad.Text = ele.text;
					ctrl = ele.ctrl;
					callback = ele.CallBack;
					keypad.txtEntry.Text = ele.ctrl.Text;
					keypad.txtEntry.MaxLength = ele.entryLen;
					keypad.entryType = Keypop.EntryType.NORMAL;
					keypad.lower = ele.lowerCase;
					// A string Tag replaces the NORMAL entry type with its integer value in enum
					// order, so a Tag of "2" gives NUMERIC and "1" gives POSTAL.
					if(ele.ctrl.Tag != null && ele.ctrl.Tag.GetType() == typeof(string))
					{
						keypad.entryType = (Keypop.EntryType)System.Convert.ToInt32(ele.ctrl.Tag);
					}
					if(ele.passFlag)
					{
						keypad.txtEntry.PasswordChar = '*';
					}
					break;
				}
			}
			if(keypad.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				ctrl.Text = keypad.txtEntry.Text;
				if(callback != null)
				{
					callback(keypad.txtEntry.Text);
				}
			}
			keypad.Dispose();
			ctrl.Focus();
		}
	}
}
