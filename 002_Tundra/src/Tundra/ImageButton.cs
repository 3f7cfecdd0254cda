using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tundra
{
	/// <summary>
	/// A button drawn as its Image stretched over the control (frmRoute's up and down arrows).
	/// A tap raises Click; a quick second tap is a second Click, not a double click.
	/// </summary>
	public class ImageButton : System.Windows.Forms.Control
	{
		private Image image;
		private bool pressed;

		public Image Image
		{
			get { return image; }
			set
			{
				image = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (image != null)
			{
				e.Graphics.DrawImage(image, ClientRectangle, new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
			}
			if (pressed)
			{
				using (Pen pen = new Pen(ForeColor, 2))
				{
					e.Graphics.DrawRectangle(pen, 1, 1, Width - 2, Height - 2);
				}
			}
			base.OnPaint(e);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// the image covers it
			if (image == null)
				base.OnPaintBackground(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			pressed = true;
			Invalidate();
			base.OnMouseDown(e);
		}

		// the second tap of a quick pair arrives as a double click
		protected override void OnDoubleClick(EventArgs e)
		{
			OnClick(e);
			base.OnDoubleClick(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			pressed = false;
			Invalidate();
			base.OnMouseUp(e);
		}
	}
}
