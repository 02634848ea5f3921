// Stand-in for the Vulcan runtime: only the members that SplashLib and TestSplash call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
namespace Vulcan
{
public struct __Usual
{
  private readonly object value;
  private __Usual(object value) => this.value = value;
  public static implicit operator __Usual(int value) => new __Usual(value);
  public static implicit operator __Usual(uint value) => new __Usual(value);
  public static implicit operator __Usual(bool value) => new __Usual(value);
  public static explicit operator int(__Usual u) => unchecked((int)Convert.ToInt64(u.value));
  public static explicit operator __Array(__Usual u) => (__Array)u.value;
  public static bool operator ==(__Usual a, __Usual b) => object.Equals(a.value, b.value);
  public static bool operator !=(__Usual a, __Usual b) => !(a == b);
}
public sealed class __Array
{
  private readonly __Usual[] elements;
  public __Array(__Usual[] elements) => this.elements = elements;
  public __Usual __GetElement(int index) => this.elements[index];
  public void __SetElement(__Usual value, int index) => this.elements[index] = value;
}
public struct __Psz
{
  internal readonly nint address;
  public __Psz(nint address) => this.address = address;
  public static unsafe explicit operator void*(__Psz p) => (void*)p.address;
}
}
namespace Vulcan.Internal
{
public abstract class Codeblock
{
  protected Codeblock(int pcount) { }
  public abstract Vulcan.__Usual Eval(params Vulcan.__Usual[] args);
  public static Vulcan.__Usual _BlockArg(Vulcan.__Usual[] args, int index) => index < args.Length ? args[index] : default;
}
}
namespace Vulcan.Runtime.Internal
{
public static class RuntimeState
{
  public static System.Reflection.Module AppModule;
}
public static class CompilerServices
{
  public static nint String2Psz(string s, List<nint> allocated)
  {
    nint p = Marshal.StringToHGlobalAnsi(s);
    allocated.Add(p);
    return p;
  }
  public static void String2PszRelease(List<nint> allocated)
  {
    allocated.ForEach(Marshal.FreeHGlobal);
    allocated.Clear();
  }
}
}
namespace VulcanRTFuncs
{
public static class Functions
{
  private static readonly Dictionary<nint, FileStream> files = new();
  private static nint lastHandle;
  // The runtime starts with no file open.
  public static void Initialize() => files.Clear();
  // Opens for reading, shared: the mode the library asks for (64). F_ERROR when it cannot.
  public static unsafe void* FOpen2(string name, uint mode)
  {
    try
    {
      // The mode argument is ignored here: every file opens read-only with read/write sharing,
      // whereas the runtime's FOpen2 opens with the access and sharing that the mode asks for.
      files[++lastHandle] = new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
      return (void*)lastHandle;
    }
    catch (Exception)
    {
      return (void*)0xFFFFFFFFu;
    }
  }
  public static unsafe long FSeek3(void* handle, int offset, uint origin) => files[(nint)handle].Seek(offset, (SeekOrigin)origin);
  // Each byte read becomes one character.
  public static unsafe string FreadStr(void* handle, uint count)
  {
    byte[] buffer = new byte[count];
    return System.Text.Encoding.Latin1.GetString(buffer, 0, files[(nint)handle].ReadAtLeast(buffer, buffer.Length, false));
  }
  public static uint Bin2DW(string s) => System.Buffers.Binary.BinaryPrimitives.ReadUInt32LittleEndian(System.Text.Encoding.Latin1.GetBytes(s.PadRight(4, '\0')));
  public static unsafe bool FClose(void* handle)
  {
    bool open = files.Remove((nint)handle, out FileStream file);
    file?.Dispose();
    return open;
  }
  // The process's arguments after the program's name.
  private static readonly nint cmdLine = Marshal.StringToHGlobalAnsi(string.Join(" ", Environment.GetCommandLineArgs()[1..]));
  public static Vulcan.__Psz _GetCmdLine() => new Vulcan.__Psz(cmdLine);
  public static string Psz2String(Vulcan.__Psz p) => Marshal.PtrToStringAnsi(p.address);
}
}
