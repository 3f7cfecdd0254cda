/*
 * A text box that raises MyDoubleClick on left-button double-clicks. The constructor registers
 * WindowMessageHandler with WndProcHooker for that one message, and the handler fires the event
 * and sets handled.
 */
namespace NorleRio
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for MyTextBox.
	/// </summary>
	public class MyTextBox : TextBox
	{
		const uint WM_LBUTTONDBLCLK =   515;

		public MyTextBox()
		{
			WndProcHooker.HookWndProc(this, 
				new WndProcHooker.WndProcCallback(WindowMessageHandler), WM_LBUTTONDBLCLK);
		}

		public event System.EventHandler MyDoubleClick;
		
		protected void OnMouseDoubleClick(System.EventArgs e)
		{
			if (MyDoubleClick != null)
			{
				MyDoubleClick(this, e);
			}
		}

		private int WindowMessageHandler(IntPtr hwnd, uint msg, 
			uint wParam, int lParam, ref bool handled) 
		{
			// The handler ignores its window and message arguments, so it relies on receiving only
			// the registered message.
			OnMouseDoubleClick(EventArgs.Empty);
			
			handled = true;
			return 0;
		}
	}
}
