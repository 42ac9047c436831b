using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TSDBOptions
{
    /// <summary>
    /// TreeView that double-buffers its drawing and ignores left double-clicks.
    /// </summary>
    internal class CustomTreeView : TreeView
    {

        private static class NativeMethods
        {
            /// <summary>
            /// Sends the specified message to a window or windows. The SendMessage function calls the window procedure for the specified window and does not return until the window procedure has processed the message.
            /// </summary>
            /// <param name="hWnd">A handle to the window whose window procedure will receive the message. If this parameter is HWND_BROADCAST, the message is sent to all top-level windows in the system, including disabled or invisible unowned windows, overlapped windows, and pop-up windows; but the message is not sent to child windows.</param>
            /// <param name="Msg">The message to be sent.</param>
            /// <param name="wParam">Additional message-specific information.</param>
            /// <param name="lParam">Additional message-specific information.</param>
            /// <returns>The return value specifies the result of the message processing; it depends on the message sent.</returns>
            [DllImport("user32.dll", EntryPoint = "SendMessageW", ExactSpelling = true, CharSet = CharSet.Unicode)]
            internal static extern System.IntPtr SendMessageW(System.IntPtr hWnd, uint Msg, System.IntPtr wParam, System.IntPtr lParam);
        }

        // https://msdn.microsoft.com/en-us/library/windows/desktop/bb760007(v=vs.85).aspx
        internal struct TVITEM
        {
            public uint mask;
            public System.IntPtr hItem;
            public uint state;
            public uint stateMask;
            public System.IntPtr lpszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public System.IntPtr lParam;
        }

        private const uint TVIF_STATE = 0x0008;
        private const uint TVIS_STATEIMAGEMASK = 0xF000;
        private const uint TV_FIRST = 0x1100;
        private const uint TVM_SETITEM = TV_FIRST + 63;
        private const int TVM_SETEXTENDEDSTYLE = 4396;
        private const int TVS_EX_DOUBLEBUFFER = 0x0004;

        /// <summary>
        /// Clears the state image of one node through TVM_SETITEM, which removes its check box. The
        /// item is marshalled to unmanaged memory because the message takes a pointer, and that
        /// memory is always freed, even if sending fails.
        /// </summary>
        internal static void HideCheckBox(System.Windows.Forms.TreeView tvw, System.Windows.Forms.TreeNode node)
        {
            TVITEM tvi = new TVITEM();
            tvi.hItem = node.Handle;
            tvi.mask = TVIF_STATE;
            tvi.stateMask = TVIS_STATEIMAGEMASK;
            tvi.state = 0;
            System.IntPtr lparam = Marshal.AllocHGlobal(Marshal.SizeOf(tvi));
            try
            {
                Marshal.StructureToPtr(tvi, lparam, false);
                NativeMethods.SendMessageW(tvw.Handle, TVM_SETITEM, System.IntPtr.Zero, lparam);
            }
            finally
            {
                Marshal.FreeHGlobal(lparam);
            }
        }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            // Sets the extended style once the native handle exists; the same value goes in as
            // mask and as style, so only double buffering is turned on.
            NativeMethods.SendMessageW(Handle, TVM_SETEXTENDEDSTYLE, (System.IntPtr) TVS_EX_DOUBLEBUFFER, (System.IntPtr) TVS_EX_DOUBLEBUFFER);
            base.OnHandleCreated(e);
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            const int WM_LBUTTONDBLCLK = 0x0203;

            // Suppress left mouse button double clicks.
            if (m.Msg == WM_LBUTTONDBLCLK)
            {
                // do nothing and return early
                m.Result = System.IntPtr.Zero;
                return;
            }

            base.WndProc(ref m);
        }
    }
}
