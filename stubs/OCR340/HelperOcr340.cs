// Stand-in for OCR340.dll, the recognition helper that is not part of this project. Every millSecond
// ms it copies the screen area, reads it with the tesseract command (digits and the point only) and
// posts message 0x0104 with WParam 0 and the amount in cents as LParam to the main window. Under
// Mono's X11 driver a window handle is the X window id, and a ClientMessage of type
// _SWF_PostMessageAtom (data: hwnd, message, wParam, lParam) arrives as a posted message; this
// helper lives in another AppDomain, so it sends that event itself through libX11.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace OCR340
{
    public class HelperOcr340 : IDisposable
    {
        private readonly Rectangle area;
        private readonly IntPtr mainWindowHandle;
        private readonly Timer timer;
        private bool stopped = false;
        public HelperOcr340(int millSecond, int x, int y, int width, int height, IntPtr mainWindowHandle)
        {
            area = new Rectangle(x, y, width, height);
            this.mainWindowHandle = mainWindowHandle;
            timer = new Timer(Tick, null, 0, millSecond);
        }
        private void Tick(object state)
        {
            // A tick that is due while the last one still reads is skipped.
            if (!Monitor.TryEnter(this))
            {
                return;
            }
            string file = Path.GetTempFileName();
            try
            {
                if (stopped)
                {
                    return;
                }
                using (Bitmap bmp = new Bitmap(area.Width, area.Height))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.CopyFromScreen(area.Location, Point.Empty, area.Size);
                    }
                    bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
                }
                decimal amount;
                if (decimal.TryParse(Read(file), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out amount) && amount * 100 <= int.MaxValue)
                {
                    Post(0x0104, (IntPtr)(int)Math.Round(amount * 100));
                }
            }
            finally
            {
                File.Delete(file);
                Monitor.Exit(this);
            }
        }
        private static string Read(string file)
        {
            var psi = new ProcessStartInfo("tesseract", "\"" + file + "\" stdout -l eng --psm 7 -c tessedit_char_whitelist=0123456789.")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process p = Process.Start(psi))
            {
                p.StandardError.ReadToEndAsync();
                string text = p.StandardOutput.ReadToEnd().Trim();
                p.WaitForExit();
                return text;
            }
        }
        private void Post(int message, IntPtr lParam)
        {
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            var ev = new XClientMessageEvent
            {
                type = 33, // ClientMessage
                send_event = 1,
                display = display,
                window = mainWindowHandle,
                message_type = XInternAtom(display, "_SWF_PostMessageAtom", false),
                format = 32,
                ptr1 = mainWindowHandle,
                ptr2 = (IntPtr)message,
                ptr3 = IntPtr.Zero,
                ptr4 = lParam
            };
            XSendEvent(display, mainWindowHandle, false, IntPtr.Zero, ref ev);
            XFlush(display);
            XCloseDisplay(display);
        }
        public void Dispose()
        {
            // Waits for a read in progress, so nothing is sent after Dispose returns.
            lock (this)
            {
                stopped = true;
                timer.Dispose();
            }
        }

        [StructLayout(LayoutKind.Sequential, Size = 192)]
        private struct XClientMessageEvent
        {
            public int type;
            public IntPtr serial;
            public int send_event;
            public IntPtr display;
            public IntPtr window;
            public IntPtr message_type;
            public int format;
            public IntPtr ptr1, ptr2, ptr3, ptr4, ptr5;
        }
        [DllImport("libX11")]
        private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")]
        private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11")]
        private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref XClientMessageEvent ev);
        [DllImport("libX11")]
        private static extern int XFlush(IntPtr display);
        [DllImport("libX11")]
        private static extern int XCloseDisplay(IntPtr display);
    }
}
