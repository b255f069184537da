using System;
using System.Runtime.InteropServices;

namespace TouchKeyboard
{
    /// <summary>
    /// Whether the IME of the window in front is open; LabelButton colours its IME button with it.
    /// </summary>
    static class IMEChecker
    {
        private const int WM_IME_CONTROL = 0x0283;
        private const int IMC_GETOPENSTATUS = 0x0005;

        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("imm32.dll")]
        private static extern IntPtr ImmGetDefaultIMEWnd(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        public static bool GetImeMode()
        {
            IntPtr imeWnd = ImmGetDefaultIMEWnd(GetForegroundWindow());
            return SendMessage(imeWnd, WM_IME_CONTROL, (IntPtr)IMC_GETOPENSTATUS, IntPtr.Zero) != IntPtr.Zero;
        }
    }
}
