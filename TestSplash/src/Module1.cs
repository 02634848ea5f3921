/// <summary>
/// Registers this program's module with the runtime state, then initializes both function
/// libraries.
/// </summary>
class Module1
{
    static internal void Initialize()
    {
        Vulcan.Runtime.Internal.RuntimeState.AppModule = typeof(TestSplash.Functions).Module;
        SplashLib.Functions.Initialize();
        VulcanRTFuncs.Functions.Initialize();
    }
}
