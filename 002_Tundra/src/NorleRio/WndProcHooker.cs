namespace NorleRio
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Hands one window message of a control to a callback. On the device this subclassed the
	/// native window; here a NativeWindow is assigned to the control's handle each time the
	/// handle is created and released when it is destroyed. The callback sets handled to keep the
	/// message from the original window procedure (where the runtime allows, see chained).
	/// </summary>
	public class WndProcHooker
	{
		public delegate int WndProcCallback(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled);

		// Mono hands each message to the control's own window first and then to every other
		// NativeWindow on that handle, so there the original window procedure has already run and
		// NativeWindow.DefWndProc would only repeat the default handling.
		private static readonly bool chained = Type.GetType("Mono.Runtime") == null;

		private WndProcHooker()
		{
		}

		public static void HookWndProc(Control ctl, WndProcCallback callback, uint msg)
		{
			// kept alive by the control's events and, while assigned, by the handle
			new HookedWindow(ctl, callback, msg);
		}

		private class HookedWindow : NativeWindow
		{
			private Control ctl;
			private WndProcCallback callback;
			private uint msg;

			public HookedWindow(Control ctl, WndProcCallback callback, uint msg)
			{
				this.ctl = ctl;
				this.callback = callback;
				this.msg = msg;
				ctl.HandleCreated += new EventHandler(ctl_HandleCreated);
				ctl.HandleDestroyed += new EventHandler(ctl_HandleDestroyed);
				if (ctl.IsHandleCreated)
					AssignHandle(ctl.Handle);
			}

			private void ctl_HandleCreated(object sender, EventArgs e)
			{
				if (Handle != IntPtr.Zero)
					ReleaseHandle();
				AssignHandle(ctl.Handle);
			}

			private void ctl_HandleDestroyed(object sender, EventArgs e)
			{
				if (Handle != IntPtr.Zero)
					ReleaseHandle();
			}

			protected override void WndProc(ref Message m)
			{
				if ((uint)m.Msg == msg)
				{
					bool handled = false;
					int result = callback(m.HWnd, msg, (uint)m.WParam.ToInt64(), (int)m.LParam.ToInt64(), ref handled);
					if (handled)
					{
						m.Result = new IntPtr(result);
						return;
					}
				}
				if (chained)
					base.WndProc(ref m);
			}
		}
	}
}
