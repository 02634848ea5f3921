// Stand-in for Windows' user32 and gdi32 as SplashLib calls them: one thread, a window table and a
// message queue, no screen and no drawing.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
namespace VulcanVOWin32APILibrary
{
public unsafe struct _winWNDCLASS
{
  public void* lpfnWndProc;
  public void* hbrBackground;
  public string lpszClassName;
}
public unsafe struct _winMSG
{
  public void* hwnd;
  public uint message;
  public uint wParam;
  public int lParam;
}
public static unsafe class Functions
{
  private const uint WM_DESTROY = 2u;
  private const uint WM_QUIT = 18u;
  private const uint WM_TIMER = 275u;
  // Windows, bitmaps and brushes by handle; a window holds its class's window procedure.
  private static readonly ConcurrentDictionary<nint, object> handles = new();
  private static nint lastHandle;
  private static readonly Dictionary<string, nint> classes = new();
  private static readonly Dictionary<(nint, uint), uint> timers = new();
  private static readonly Queue<_winMSG> queue = new();
  private static void* NewHandle(object o)
  {
    handles[++lastHandle] = o;
    return (void*)lastHandle;
  }
  private static int SendMessage(void* hWnd, uint msg, uint wParam, int lParam) => ((delegate* unmanaged<void*, uint, uint, int, int>)(nint)handles[(nint)hWnd])(hWnd, msg, wParam, lParam);
  public static ushort RegisterClass(ref _winWNDCLASS wc)
  {
    classes[wc.lpszClassName] = (nint)wc.lpfnWndProc;
    return (ushort)classes.Count;
  }
  public static void* CreateWindowEx(uint dwExStyle, string lpClassName, string lpWindowName, uint dwStyle, int x, int y, int nWidth, int nHeight, void* hWndParent, void* hMenu, void* hInstance, void* lpParam) => NewHandle(classes[lpClassName]);
  public static bool DestroyWindow(void* hWnd)
  {
    SendMessage(hWnd, WM_DESTROY, 0u, 0);
    return handles.TryRemove((nint)hWnd, out _);
  }
  public static uint SetTimer(void* hWnd, uint nIDEvent, uint uElapse, void* lpTimerFunc)
  {
    timers[((nint)hWnd, nIDEvent)] = uElapse;
    return nIDEvent;
  }
  public static bool KillTimer(void* hWnd, uint uIDEvent) => timers.Remove(((nint)hWnd, uIDEvent));
  // With nothing queued, waits for the first timer and delivers its WM_TIMER.
  public static bool GetMessage(out _winMSG lpMsg, void* hWnd, uint wMsgFilterMin, uint wMsgFilterMax)
  {
    if (queue.Count > 0)
    {
      lpMsg = queue.Dequeue();
    }
    else
    {
      // With no timer set, First throws, where Windows' GetMessage keeps waiting; the window and
      // filter arguments are ignored here.
      var timer = timers.First();
      System.Threading.Thread.Sleep((int)timer.Value);
      lpMsg = new _winMSG { hwnd = (void*)timer.Key.Item1, message = WM_TIMER, wParam = timer.Key.Item2 };
    }
    return lpMsg.message != WM_QUIT;
  }
  public static int DispatchMessage(ref _winMSG lpMsg) => SendMessage(lpMsg.hwnd, lpMsg.message, lpMsg.wParam, lpMsg.lParam);
  public static void PostQuitMessage(int nExitCode) => queue.Enqueue(new _winMSG { message = WM_QUIT, wParam = (uint)nExitCode });
  /// <summary>
  /// Returns 0 and does nothing, unlike Windows' DefWindowProc, which does the default handling for
  /// each message.
  /// </summary>
  public static int DefWindowProc(void* hWnd, uint msg, uint wParam, int lParam) => 0;
  /// <summary>
  /// Any existing file gives a handle, whatever its contents or flags, whereas Windows' LoadImage
  /// fails on a file that is not a valid image.
  /// </summary>
  public static void* LoadImage(void* hInst, string name, uint type, int cx, int cy, uint fuLoad) => System.IO.File.Exists(name) ? NewHandle(name) : null;
  public static void* CreatePatternBrush(void* hbm) => NewHandle((nint)hbm);
  public static bool DeleteObject(void* ho) => handles.TryRemove((nint)ho, out _);
  // No screen here: a 1024 x 768 one stands in.
  public static int GetSystemMetrics(int nIndex) => nIndex == 0 ? 1024 : 768;
  public static int MessageBox(void* hWnd, string lpText, string lpCaption, uint uType)
  {
    System.Console.Error.WriteLine(lpCaption + ": " + lpText);
    return 1;
  }
  // Starts the first word of the command line, found on PATH, with the rest as its arguments.
  public static uint WinExec(void* lpCmdLine, uint uCmdShow)
  {
    string[] words = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((nint)lpCmdLine).Trim().Split(' ', 2);
    try
    {
      System.Diagnostics.Process.Start(words[0], words.Length > 1 ? words[1] : "");
      return 33u;
    }
    catch (System.ComponentModel.Win32Exception)
    {
      return 2u;
    }
  }
}
}
