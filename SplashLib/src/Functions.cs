/*
 * Shows a timed splash window. Splash holds the program name, its command line and the bitmap
 * path. WinExecPrg starts the program through WinExec, and the width and height properties read
 * the bitmap size through Functions.ReadBitmapSize. Functions.WndProc counts WM_TIMER messages in
 * the static TimerTicks and posts a quit message once TimeDelay is reached or the window is
 * destroyed. Initialize resets both statics; without it, ticks from an earlier run carry over.
 * HandleMatchBlock is a one-argument codeblock that tests whether an array's first element equals
 * a WindowInfo handle.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VulcanRTFuncs;
using Vulcan;
namespace SplashLib
{
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[CompilerGlobalScope()]
static public class Functions
{
private const uint WM_TIMER = 275u;
private const uint WM_DESTROY = 2u;
private const uint FS_SET = 0u;
/// <summary>
/// Number of timer ticks WndProc waits for before it ends the message loop; shared by all windows
/// using WndProc.
/// </summary>
public static uint TimeDelay;
[SpecialName()]
static internal ushort TimerTicks;
public static void Initialize()
{
  TimeDelay = 0u;
  TimerTicks = 0;
}
/// <summary>
/// Returns a two-element array that stays {0, 0} when the open check fails. Otherwise it holds the
/// 4-byte values at file offsets 18 and 22, each turned into a number by Bin2DW.
/// </summary>
static internal unsafe __Array ReadBitmapSize(string cBmpName)
{
  __Array aRes;
  uint wLen;
  wLen = 4u;
  aRes = new __Array(new __Usual[] {0, 0});
  void* hFile=VulcanRTFuncs.Functions.FOpen2(cBmpName, 64u);
  if ((nint)hFile != unchecked((nint)4294967295L))
  {
    VulcanRTFuncs.Functions.FSeek3(hFile, 18, FS_SET);
    aRes.__SetElement(VulcanRTFuncs.Functions.Bin2DW(VulcanRTFuncs.Functions.FreadStr(hFile, wLen)), 0);
    VulcanRTFuncs.Functions.FSeek3(hFile, 22, FS_SET);
    aRes.__SetElement(VulcanRTFuncs.Functions.Bin2DW(VulcanRTFuncs.Functions.FreadStr(hFile, wLen)), 1);
  }

  VulcanRTFuncs.Functions.FClose(hFile);
  return aRes;
}
public static unsafe int WndProc(void* hWnd, uint msg, uint wParam,int lParam)
{
  if (msg==WM_TIMER)
  {
    // With TimeDelay 3, the third WM_TIMER makes TimerTicks 3 and posts the quit. With TimeDelay
    // 0, the first tick already quits.
    TimerTicks++;
    if (TimerTicks>=TimeDelay)
    {
      VulcanVOWin32APILibrary.Functions.PostQuitMessage(0);
      return 0;
    }
  }
  else if (msg==WM_DESTROY)
  {
    VulcanVOWin32APILibrary.Functions.PostQuitMessage(0);
    return 0;
  }
  // Timer ticks below the delay, and all other messages, fall through to the default window
  // procedure.
  return VulcanVOWin32APILibrary.Functions.DefWindowProc(hWnd, msg, wParam, lParam);
}
}
}
namespace Codeblocks
{
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
internal sealed class HandleMatchBlock : Vulcan.Internal.Codeblock
{
  private WindowInfo _info;
  [global::System.Diagnostics.DebuggerNonUserCode()]
  internal HandleMatchBlock(WindowInfo enclosing) : base(1)
  {
    _info=enclosing;
  }
  /// <summary>
  /// The argument must be an array; it matches when its element 0 equals the handle of the
  /// WindowInfo captured at construction.
  /// </summary>
  private __Usual MatchesHandle(__Usual x)
{
  return ((__Array)x).__GetElement(0)==_info.wHandle;
}
  public override Vulcan.__Usual Eval(params Vulcan.__Usual[] _args)
  {
    return this.MatchesHandle(Vulcan.Internal.Codeblock._BlockArg(_args, 0));
  }
}
internal sealed class WindowInfo
{
  public int wHandle;
}
}
namespace SplashLib
{
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
public partial class Splash {
  private uint wDelay;
  public ushort Type;
  private nint hWnd;
  private nint hBmp;
  private __Array aBmpSize;
  private string sExeName;
  private string sGetCmdLine;
  private string sBmpName;
  protected WndProcDelegate oWndProcDelegate;
public Splash() : base()  { 
  sBmpName = "";
  sGetCmdLine = "";
  sExeName = "";
  // Sets the default delay and type; callers can override either after construction.
  this.Delay = 25u;
  this.Type = 1;
}
public uint Delay {
  get { 
    return this.wDelay;
  }
  set { 
    this.wDelay = value;
  }
}
public Vulcan.__Usual TimerID {
  get { 
    return 1205;
  }
}
public unsafe int WinExecPrg()
{
  System.Collections.Generic.List<nint> pszList = null;
  int dwRet;

  try
  {
    pszList = new System.Collections.Generic.List<nint>();
    // The launched command is ExeName, a space, then GetCmdLine, so an unset GetCmdLine passes on
    // the current process's own command line.
    dwRet=(int)VulcanVOWin32APILibrary.Functions.WinExec((void*)new Vulcan.__Psz(Vulcan.Runtime.Internal.CompilerServices.String2Psz((this.ExeName+" "+this.GetCmdLine), pszList)), 5u);
    // WinExec returns a value below 32 on failure, so such values are passed to
    // WinExecError before being returned.
    if (dwRet < 32)
    {
      this.WinExecError(dwRet);
    }
    return dwRet;
  }
  finally
  {
    // Releases the unmanaged strings that String2Psz added to pszList, even when WinExec throws.
    Vulcan.Runtime.Internal.CompilerServices.String2PszRelease(pszList);
  }
}
public string ExeName {
  get { 
    return this.sExeName;
  }
  set { 
    this.sExeName = value;
  }
}
public string GetCmdLine {
  get { 
    // An empty value means "not yet read". Assigning "" therefore makes the next read fetch the
    // process command line again.
    if (this.sGetCmdLine == "")
    {
      this.sGetCmdLine = VulcanRTFuncs.Functions.Psz2String(VulcanRTFuncs.Functions._GetCmdLine());
    }
    return this.sGetCmdLine;
  }
  set { 
    this.sGetCmdLine = value;
  }
}
public string BmpName {
  get { 
    return this.sBmpName;
  }
  set { 
    this.sBmpName = value;
  }
}
public int iBmpWidth {
  get { 
    // The size is read once and cached, so changing BmpName afterwards does not refresh iBmpWidth
    // or iBmpHeight.
    if (this.aBmpSize == null)
    {
      this.aBmpSize = Functions.ReadBitmapSize(this.BmpName);
    }
    return (int)this.aBmpSize.__GetElement(0);
  }
}
public int iBmpHeight {
  get { 
    if (this.aBmpSize == null)
    {
      this.aBmpSize = Functions.ReadBitmapSize(this.BmpName);
    }
    return (int)this.aBmpSize.__GetElement(1);
  }
}
}
}
namespace SplashLib
{
// Represents the method that handles the window procedure callback function.
public unsafe delegate int WndProcDelegate(void* hWnd, uint uMsg, uint wParam, int lParam);
}
