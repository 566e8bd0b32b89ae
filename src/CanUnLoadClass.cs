using System;
using System.Reflection;

namespace WinFormsOCR
{
    /// <summary>
    /// Instances are created inside a separate AppDomain and reached through a proxy, so the loaded
    /// OCR assembly can be discarded by unloading that domain.
    /// </summary>
    public class CanUnLoadClass : MarshalByRefObject
    {
        private Assembly assembly = null;
        private IDisposable helper = null;
        public void LoadAssembly(int millSecond, int x, int y, int width, int height, IntPtr mainWindowHandle)
        {
            assembly = Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + "\\OCR340.dll");
            // The case-insensitive lookup returns null if the type is missing or not IDisposable,
            // so Close then does nothing.
            helper = assembly.CreateInstance("OCR340.HelperOcr340", true, BindingFlags.Default, null, new object[] { millSecond, x, y, width, height, mainWindowHandle }, null, null) as IDisposable;
        }
        public void Close()
        {
            if (helper != null)
            {
                helper.Dispose();
            }
        }
    }
}
