/*
 * Draws a keypad of text or image buttons laid out in rows and raises ButtonClick when one is
 * tapped. Each ButtonRow turns its strings into KeyButton objects placed left to right, with
 * positions and sizes scaled from a 240x320 layout by the static XFactor and YFactor helpers. The
 * control keeps its rows in Rows, and both OnParentChanged and Refresh re-run each row's layout.
 * OnPaint draws every button in its normal or pressed state, while mouse down and mouse up redraw
 * only the hit button straight away. A click or double click then reports the button found on the
 * last mouse down.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace NorleRio
{
	public class SIPControl : System.Windows.Forms.Control 
	{
		public event ButtonClickEventHandler ButtonClick;

		private Pen blackPen;
		private Graphics gxOff;  // Offscreen graphics (for double-buffering)
		private Bitmap bmpOff;   // Offscreen bitmap (for double-buffering)
		private ArrayList buttonArray;
		private ArrayList rows;
		/// <summary>
		/// Set on every mouse down: it holds the hit button, or null if the tap missed all buttons.
		/// It is not cleared on mouse up, so the Click that follows can still report it.
		/// </summary>
		private KeyButton activeButton;

		public SIPControl()
		{
			this.Font = new System.Drawing.Font("Tahoma", 10, FontStyle.Bold);
			this.Font = this.Font;
			blackPen = new Pen(Color.Black);
			buttonArray = new ArrayList();
			rows = new ArrayList();
			this.BackColor = SystemColors.Control;
			this.ForeColor = SystemColors.ControlText;
		}

		public System.Collections.ArrayList Rows
		{ 
			get {return rows;}
		}

		/// <summary>
		/// Each button's look depends on Selected and on whether an image is set. A plain button is
		/// filled with BackColor, with the text in ForeColor. A pressed plain button is drawn black
		/// with white text. Image buttons are drawn with Image or ImageDown stretched to their
		/// bounds.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			gxOff = e.Graphics;
			gxOff.Clear(Color.White);

			foreach (ButtonRow br in rows)
			{
				foreach(KeyButton button in br.Buttons)
				{
					if (!button.Selected)
					{
						if (button.Image == null)
							DrawButton(button.Text, gxOff, button.Bounds, this.ForeColor, this.BackColor);
						else
							DrawButton(button.Text, gxOff, button.Bounds, this.ForeColor, button.Image);
					}
					else
					{
						if (button.ImageDown == null)
							DrawButton(button.Text, gxOff, button.Bounds, Color.White, Color.Black);
						else
							DrawButton(button.Text, gxOff, button.Bounds, this.ForeColor, button.ImageDown);
					}
				}
			}
		}

		/// <summary>
		/// Scales a width from the 240-pixel-wide layout to the real screen, truncating the result.
		/// On a 480-wide screen, XFactor(20) = 40; on a 320-wide screen the scale is 1.333, so
		/// XFactor(20) = 26.
		/// </summary>
		public static int XFactor(int x)
		{
			// Calibrated to 240x320 screens
			double screenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;

			double scale = screenWidth / 240;
			return (int)(scale * x);
		}

		public static int YFactor(int y)
		{
			// Calibrated to 240x320 screens
			double screenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

			double scale = screenHeight / 320;
			return (int)(scale * y);
		}

		/// <summary>
		/// Inverse of XFactor: it turns a real screen width back into 240-wide layout units. On a
		/// 480-wide screen, FactorX(40) = 20.
		/// </summary>
		public static int FactorX(int x)
		{
			// Calibrated to 240x320 screens
			double screenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;

			double scale = screenWidth / 240;
			return (int)(x / scale);
		}

		/// <summary>
		/// Inverse of YFactor. On a 640-high screen the scale is 2, so FactorY(40) = 20.
		/// </summary>
		public static int FactorY(int y)
		{
			// Calibrated to 240x320 screens
			double screenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

			double scale = screenHeight / 320;
			return (int)(y / scale);
		}

		/// <summary>
		/// Left empty so the background is not erased before OnPaint; OnPaint clears the area to
		/// white itself.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			
			activeButton = HitTest(e.X, e.Y);

			// This is the active button that you will use in the pressed state
			if (activeButton != null)
			{
				activeButton.Selected = true;

				// Draws the pressed look straight onto the screen so it shows at once, without
				// waiting for a full repaint.
				using (Graphics gx = this.CreateGraphics())
				{				
					if (activeButton.ImageDown == null)
						DrawButton(activeButton.Text, gx, activeButton.Bounds, Color.White, Color.Black);
					else
						DrawButton(activeButton.Text, gx, activeButton.Bounds, this.ForeColor, activeButton.ImageDown);
				}
			}
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			if (activeButton != null)
				this.OnButtonClick(this, new ButtonClickEventArgs(activeButton));
		}

		/// <summary>
		/// A Click raises ButtonClick only if the preceding mouse down hit a button.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			if (activeButton != null)
				this.OnButtonClick(this, new ButtonClickEventArgs(activeButton));
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			if (activeButton != null)
			{
				// Clearing Selected keeps a later OnPaint from drawing the button as pressed.
				activeButton.Selected = false;

				using (Graphics gx = this.CreateGraphics())
				{
					if (activeButton.Image == null)
						DrawButton(activeButton.Text, gx, activeButton.Bounds, this.ForeColor, this.BackColor);
					else
						DrawButton(activeButton.Text, gx, activeButton.Bounds, this.ForeColor, activeButton.Image);
				}
			}
		}

		protected override void OnResize(EventArgs e)
		{
			if (this.Width > 0 && this.Height > 0)
			{
				//Refresh Double Buffer
				if (gxOff != null) gxOff.Dispose();
				if (bmpOff != null) bmpOff.Dispose();
				bmpOff = new Bitmap(this.Width, this.Height);
				gxOff = Graphics.FromImage(bmpOff);
			}
			base.OnResize(e);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);

			// Lays out the buttons once the control is placed on a form, so rows added before that
			// get their bounds.
			if (Parent != null)
			{
				foreach (ButtonRow br in rows)
				{
					br.InitButtons();
				}
			}
		}

		/// <summary>
		/// Declared with new, so it hides Control.Refresh: a call through a Control reference
		/// repaints without re-running the row layout.
		/// </summary>
		public new void Refresh()
		{
			foreach (ButtonRow br in rows)
			{
				br.InitButtons();
			}
			base.Refresh();
		}

		protected virtual void OnButtonClick(object sender, ButtonClickEventArgs e)
		{
			if (ButtonClick != null)
				ButtonClick(sender, e);
		}

		/// <summary>
		/// Returns the first button, row by row and then left to right, whose bounds contain the
		/// point, or null if none does.
		/// </summary>
		private KeyButton HitTest(int X, int Y)
		{
			KeyButton hitButton = null;

			foreach (ButtonRow br in rows)
			{
				//Hit test
				foreach (KeyButton button in br.Buttons)
				{
					if (button.Bounds.Contains(X, Y))
					{
						hitButton = button;
						break;
					}
				}

				if (hitButton !=null)
					break;
			}

			return hitButton;
		}

		/// <summary>
		/// Centres the text on the image. For example, a 20-pixel-wide rectangle at Left 10 with
		/// text 12 pixels wide puts the text at x = 10 + 4 = 14.
		/// </summary>
		private void DrawButton(string text, Graphics gx, Rectangle rc, Color foreColor, Image image)
		{
			Brush textBrush = new SolidBrush(foreColor);
			Rectangle rcSrc = new Rectangle(0, 0, image.Width, image.Height);
			gx.DrawImage(image, rc, rcSrc, GraphicsUnit.Pixel);

			SizeF size = gx.MeasureString(text, this.Font);
			int textLeft = rc.Left + (int)(rc.Width - size.Width) / 2;
			int textTop = rc.Top + (int)(rc.Height - size.Height) / 2;
			gx.DrawString(text, this.Font, textBrush, textLeft, textTop);

			textBrush.Dispose();
		}

		private void DrawButton(string text, Graphics gx, Rectangle rc, Color foreColor, Color backColor)
		{
			Brush backBrush = new SolidBrush(backColor);                                    
			Brush textBrush = new SolidBrush(foreColor); 
			gx.FillRectangle(backBrush, rc);

			SizeF size = gx.MeasureString(text, this.Font);
			int textLeft = rc.Left + (int)(rc.Width - size.Width) / 2;
			int textTop = rc.Top + (int)(rc.Height - size.Height) / 2;
			gx.DrawString (text, this.Font, textBrush, textLeft, textTop);
			// The border is drawn last so the fill does not cover it.
			gx.DrawRectangle(blackPen, rc);

			backBrush.Dispose();
			textBrush.Dispose();
		}
	}
	/// <summary>
	/// Holds one row of key labels and the KeyButton objects built from them. The constructor
	/// scales its position and the default 20x20 button size and 1-pixel gap to the screen.
	/// </summary>
	public class ButtonRow
	{
		private int left = 0;
		private int top = 0;
		private string[] data;
		private ArrayList buttons;
		private int buttonWidth;
		private int buttonHeight;
		private int space;

		public ButtonRow(string[] data, int left, int top)
		{
			this.buttons = new ArrayList();
			this.data = data;
			this.left = SIPControl.XFactor(left);
			this.top = SIPControl.YFactor(top);
			this.buttonWidth = SIPControl.XFactor(20);
			this.buttonHeight = SIPControl.YFactor(20);
			this.space = SIPControl.XFactor(1);
			InitButtons();
		}		

		public void Add(string text) 
		{
			if (data == null) data = new string[0];
			string[] tmp = new string[data.Length + 1];
			Array.Copy(data, 0,tmp,0, data.Length);
			tmp[data.Length] = text;
			data = null;
			data = tmp;

			// The buttons are cleared so InitButtons builds new ones from data. Any Image set on
			// the old buttons is lost.
			buttons.Clear();
			InitButtons();
		}

		/// <summary>
		/// With no buttons yet, it makes one per string in data, each buttonWidth wide and
		/// separated by space. Otherwise it keeps the existing buttons and only moves them, using
		/// each button's own Width, so image-sized buttons keep their size. At the 240 scale with
		/// Left 10, buttons start at x = 10, 31 and 52. If data is null, nothing is made.
		/// </summary>
		internal void InitButtons()
		{
			int left = this.left;
			int top = this.top;

			if (data != null)
			{
				if (buttons.Count == 0)
				{
					for (int i=0; i < data.Length; i++)
					{
						Rectangle bounds = new Rectangle(left, top, this.buttonWidth, this.buttonHeight);
						KeyButton kb = new KeyButton(data[i].ToString(), bounds, i);
						left += this.buttonWidth + this.space;
						this.buttons.Add(kb);
					}
				}
				else
				{
					foreach (KeyButton kb in buttons)
					{
						kb.Bounds = new Rectangle(left, top, kb.Width, kb.Height);
						left += kb.Width + this.space;
					}
				}
			}
		}			
				
		#region Layout

		public int Space
		{
			get { return this.space; }
			set 
			{
				// The new spacing is scaled before it is compared with the stored scaled value.
				int tmpSpace = SIPControl.XFactor(value);
				if (this.space != tmpSpace)
				{
					this.space = tmpSpace;
					this.buttons.Clear();
					InitButtons(); 
				}
			}
		}

		public int ButtonWidth
		{
			get {return this.buttonWidth;}
			set
			{
				int tmpWidth = SIPControl.XFactor(value);
				if (this.buttonWidth != tmpWidth)
				{
					this.buttonWidth = tmpWidth;
					this.buttons.Clear();
					InitButtons();
				}
			}
		}

		public int ButtonHeight
		{
			get {return this.buttonHeight;}
			set
			{
				int tmpHeight = SIPControl.YFactor(value);
				if (this.buttonHeight != tmpHeight)
				{
					this.buttonHeight = tmpHeight;
					this.buttons.Clear();
					InitButtons();
				}
			}
		}

		public System.Collections.ArrayList Buttons
		{
			get { return this.buttons;}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Setting Data does not rebuild the buttons; they are rebuilt from the new strings only
		/// after something clears the button list, such as Add or a size setter.
		/// </summary>
		public string[] Data 
		{
			set { this.data = value; }
			get { return this.data; }
		}

		public int Left
		{
			// Changing Left or Top moves the buttons only the next time InitButtons runs, for
			// example through SIPControl.Refresh.
			set { left = SIPControl.XFactor(value); }
			get { return left; }
		}

		public int Top
		{
			set { top = SIPControl.YFactor(value); }	 
			get { return top; }
		}

		#endregion
	}
}
