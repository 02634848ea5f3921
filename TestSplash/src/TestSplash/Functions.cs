/*
 * Program entry that initializes the runtime and libraries, then configures a splash with a bitmap
 * file and an executable name and shows it.
 */
using System;
using System.Runtime.InteropServices;
namespace TestSplash
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal sealed class Functions 
    {
        private Functions()
        {
        }

        public static void Main()
        {
            Start();
        }

        public static void Start()
        {
            Module1.Initialize();
            var oSplash = new SplashLib.Splash();
            oSplash.BmpName = "TEST.BMP";
            oSplash.ExeName = "notepad.exe";
            oSplash.Show();
            oSplash = null;
            // With the reference cleared, collecting and then waiting lets the splash object's
            // finalizer, if it has one, run before Start returns.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
