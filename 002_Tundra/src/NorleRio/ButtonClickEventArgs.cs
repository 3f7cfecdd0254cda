/*
 * Event data carrying the KeyButton that a button-click event refers to; it is fixed at
 * construction.
 */
namespace NorleRio
{
	using System;
	using System.Windows.Forms;

	public class ButtonClickEventArgs : EventArgs
	{
		private KeyButton button;

		public ButtonClickEventArgs(KeyButton button)
		{
			this.button = button;
		}

		public KeyButton Button
		{
			get { return button; }
		}
	}
}
