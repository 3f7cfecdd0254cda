/*
 * Holds the state of one keypad key: its label, its position in the row, its selected flag and
 * optional normal and pressed images. Position and size are kept as separate fields, and Bounds
 * rebuilds a Rectangle from them on every read. Setting Image resizes the key to the scaled image
 * size, so a later ButtonRow layout spaces the keys by that size.
 */
using System;
using System.Drawing;

namespace NorleRio
{
	public class KeyButton
	{
		private Rectangle bounds;
		private bool selected;
		private string text;
		private int left;
		private int top;
		private int width;
		private int height;
		private	int index;
		private Image image;
		private Image imageDown;
		
		public KeyButton(string text, Rectangle rc, int index)
		{
			this.selected = false;
			// Assigned through the property, so the separate left, top, width and height fields
			// are filled in too.
			this.Bounds = rc;
			this.text = text;
			this.index = index;
		}

		#region Properties

		public int Index
		{
			get { return this.index; }
		}

		public Image Image
		{
			set 
			{ 
				this.image = value;
				if (this.image != null)
				{
					// The key takes the image's size scaled to the screen. Bounds reflects the new
					// size at once, but not the key's new place in the row until the row is laid
					// out again.
					width = SIPControl.XFactor(image.Width);
					height = SIPControl.YFactor(image.Height);
				}
			}
			get { return image; }
		}

		public Image ImageDown
		{
			set { imageDown = value; }
			get { return imageDown; }
		}

		public int Top
		{
			set { top = value; }
			get { return top; }
		}

		public int Left
		{
			set { left = value; }
			get { return left; }
		}

		public int Width
		{
			set { width = value; }
			get { return width; }
		}

		public int Height
		{
			set { height = value; }
			get { return height; }
		}

		public Rectangle Bounds
		{
			set 
			{ 
				this.bounds = value; 
				// If Rectangle.Empty is given, the stored position and size stay as they were,
				// because the getter reads only the separate fields.
				if (bounds!= Rectangle.Empty)
				{
					this.left = bounds.Left;
					this.top = bounds.Top;
					this.width = bounds.Width;
					this.height = bounds.Height;
				}
			}
			get { return new Rectangle(left, top, width, height); }
		}

		public string Text 
		{
			set { text = value; }
			get { return text; }
		}

		public bool Selected 
		{
			set { selected = value; }
			get { return selected; }
		}

		#endregion
	}
}
