/*
 * Drives Splash through three cases: a full Show, which must last at least the delay and launch a
 * program; reading the bitmap size when BmpName is set; and the error path of WinExecPrg for a
 * program that cannot be found.
 */
using System;
using System.IO;
using System.Threading;
using Xunit;
namespace SplashLib.Tests
{
// One class: the Win32 stand-in's message queue is shared by the process.
public class SplashTests
{
  private static string WriteBitmap(int width, int height)
  {
    string name = Path.GetTempFileName();
    // Puts the width and height at byte offsets 18 and 22, where a BMP info header keeps them, and
    // leaves every other byte zero.
    File.WriteAllBytes(name, [.. new byte[18], .. BitConverter.GetBytes(width), .. BitConverter.GetBytes(height)]);
    return name;
  }
  [Fact]
  public void ShowRunsTheProgramAndClosesAfterDelayTicks()
  {
    string touched = Path.GetTempFileName() + ".touched";
    var splash = new Splash();
    splash.BmpName = WriteBitmap(40, 30);
    splash.Delay = 3u;
    splash.ExeName = "touch";
    splash.GetCmdLine = touched;
    var watch = System.Diagnostics.Stopwatch.StartNew();
    splash.Show();
    // Three ticks of the 100 ms timer give the 300 ms lower bound.
    Assert.True(watch.ElapsedMilliseconds >= 300);
    Assert.True(SpinWait.SpinUntil(() => File.Exists(touched), 9000));
  }
  [Fact]
  public void BitmapSizeIsReadFromTheHeaderOrZero()
  {
    var splash = new Splash();
    splash.BmpName = WriteBitmap(640, 480);
    Assert.Equal((640, 480), (splash.iBmpWidth, splash.iBmpHeight));
    splash = new Splash();
    splash.BmpName = "missing.bmp";
    Assert.Equal((0, 0), (splash.iBmpWidth, splash.iBmpHeight));
  }
  [Fact]
  public void WinExecPrgReportsAProgramThatCannotBeFound()
  {
    var error = new StringWriter();
    Console.SetError(error);
    var splash = new Splash();
    splash.ExeName = "no-such-program";
    Assert.Equal(string.Join(" ", Environment.GetCommandLineArgs()[1..]), splash.GetCmdLine);
    Assert.Equal(2, splash.WinExecPrg());
    Assert.Contains("no-such-program could not be run (code 2)", error.ToString());
  }
}
}
