using System;
using System.Runtime.InteropServices;

namespace EvviTo
{
    /// <summary>
    /// Turns Caps Lock on or off by pressing and releasing the Caps Lock key when its state differs.
    /// </summary>
    public static class ToggleCapsLock
    {
        private const byte VK_CAPITAL = 0x14;
        private const uint KEYEVENTF_EXTENDEDKEY = 0x1;
        private const uint KEYEVENTF_KEYUP = 0x2;

        [DllImport("user32.dll")]
        private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

        public static void SetCapsLock(bool on)
        {
            if (Console.CapsLock == on)
                return;
            keybd_event(VK_CAPITAL, 0x45, KEYEVENTF_EXTENDEDKEY, UIntPtr.Zero);
            keybd_event(VK_CAPITAL, 0x45, KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP, UIntPtr.Zero);
        }
    }
}
