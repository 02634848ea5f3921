/*
 * Shows the bitmap named by BmpName in a topmost popup window centred on the screen, starts the
 * program through WinExecPrg, then pumps messages until GetMessage returns false. The bitmap
 * becomes the window class's background brush, and Show resets the shared tick state in Functions
 * before the 100 ms timer starts. After the loop ends, the timer and the window are removed, and
 * the finalizer deletes the bitmap handle.
 */
using System.Runtime.InteropServices;
namespace SplashLib
{
public partial class Splash {
  private const uint IMAGE_BITMAP = 0u;
  private const uint LR_LOADFROMFILE = 16u;
  private const uint WS_EX_TOPMOST = 8u;
  private const uint WS_POPUP_VISIBLE = 0x90000000u;
  private const int SM_CXSCREEN = 0;
  private const int SM_CYSCREEN = 1;
unsafe ~Splash()
{
  VulcanVOWin32APILibrary.Functions.DeleteObject((void*)this.hBmp);
}
public unsafe void Show()
{
  VulcanVOWin32APILibrary._winWNDCLASS wc;
  VulcanVOWin32APILibrary._winMSG msg;
  this.hBmp = (nint)VulcanVOWin32APILibrary.Functions.LoadImage(null, this.BmpName, IMAGE_BITMAP, 0, 0, LR_LOADFROMFILE);
  // The field keeps the delegate alive while the window class holds its pointer.
  this.oWndProcDelegate = new WndProcDelegate(Functions.WndProc);
  wc = default;
  wc.lpfnWndProc = (void*)Marshal.GetFunctionPointerForDelegate(this.oWndProcDelegate);
  wc.hbrBackground = VulcanVOWin32APILibrary.Functions.CreatePatternBrush((void*)this.hBmp);
  wc.lpszClassName = "SplashLib";
  VulcanVOWin32APILibrary.Functions.RegisterClass(ref wc);
  // The window is centred on the screen: on a screen 1920 pixels wide, a bitmap 640 pixels wide
  // gives x = (1920 - 640) / 2 = 640.
  this.hWnd = (nint)VulcanVOWin32APILibrary.Functions.CreateWindowEx(WS_EX_TOPMOST, "SplashLib", "", WS_POPUP_VISIBLE,
    (VulcanVOWin32APILibrary.Functions.GetSystemMetrics(SM_CXSCREEN) - this.iBmpWidth) / 2,
    (VulcanVOWin32APILibrary.Functions.GetSystemMetrics(SM_CYSCREEN) - this.iBmpHeight) / 2,
    this.iBmpWidth, this.iBmpHeight, null, null, null, null);
  // TimeDelay and TimerTicks are static, so every Splash shares them; they are reset before
  // SetTimer so that each Show counts its ticks from zero.
  Functions.TimeDelay = this.Delay;
  Functions.TimerTicks = 0;
  VulcanVOWin32APILibrary.Functions.SetTimer((void*)this.hWnd, (uint)(int)this.TimerID, 100u, null);
  this.WinExecPrg();
  while (VulcanVOWin32APILibrary.Functions.GetMessage(out msg, null, 0u, 0u))
  {
    VulcanVOWin32APILibrary.Functions.DispatchMessage(ref msg);
  }
  VulcanVOWin32APILibrary.Functions.KillTimer((void*)this.hWnd, (uint)(int)this.TimerID);
  VulcanVOWin32APILibrary.Functions.DestroyWindow((void*)this.hWnd);
}
public unsafe void WinExecError(int dwRet)
{
  VulcanVOWin32APILibrary.Functions.MessageBox((void*)this.hWnd, this.ExeName + " could not be run (code " + dwRet.ToString() + ")", "Splash", 0u);
}
}
}
