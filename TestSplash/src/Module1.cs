class Module1
{
    static internal void Initialize()
    {
        // The runtime state must know the application module before the library initialisers below
        // run, so set it first.
        Vulcan.Runtime.Internal.RuntimeState.AppModule = typeof(TestSplash.Functions).Module;
        SplashLib.Functions.__n9f7b49565799606c48825301();
        VulcanRTFuncs.Functions.__n9f7b49565799606c48825301();
    }
}
