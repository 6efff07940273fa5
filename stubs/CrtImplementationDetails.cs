// Stand-in for the managed part of the C++ support library that the module calls: the load
// failures it throws and the registration of the module's uninitializer.
internal class ModuleLoadException : System.Exception
{
    /// <summary>
    /// The exception that the clean-up after the failure threw, when it threw one.
    /// </summary>
    internal readonly System.Exception Nested;

    internal ModuleLoadException(string message, System.Exception innerException, System.Exception nested = null) : base(message, innerException)
    {
        Nested = nested;
    }
}

internal static class CrtImplementationDetails
{
    public static void ThrowModuleLoadException(string message, System.Exception innerException)
    {
        throw new ModuleLoadException(message, innerException);
    }

    public static void ThrowNestedLoadException(System.Exception innerException, System.Exception nestedException)
    {
        throw new ModuleLoadException("The C++ module failed to load, and the clean-up after it failed too.\n", innerException, nestedException);
    }

    public static void RegisterModuleUninitializer(System.EventHandler handler)
    {
        System.AppDomain.CurrentDomain.ProcessExit += handler;
        System.AppDomain.CurrentDomain.DomainUnload += handler;
    }
}
