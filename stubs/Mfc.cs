// Stand-in for the MFC and ATL functions that the module calls: the CString functions, the string
// manager, the module and instance queries, and MFC's raw DllMain. A CString's 4 bytes hold the
// address of a null-terminated UTF-16 copy of its text, from Crt.@new.
internal static unsafe class Mfc
{
    internal static int RawDllMainAttaches;

    internal static int RawDllMainDetaches;

    static ATL.IAtlStringMgr* manager;

    static string Text(ATL.g* s)
    {
        return new string((char*)*(int*)s);
    }

    static ATL.g* Store(ATL.g* s, string text)
    {
        char* buffer = (char*)Crt.@new((uint)(text.Length + 1) * 2);
        for (int k = 0; k < text.Length; k++) {
            buffer[k] = text[k];
        }
        buffer[text.Length] = '\0';
        *(int*)s = (int)buffer;
        return s;
    }

    public static ATL.g* ConstructString(ATL.g* s, sbyte* text, ATL.IAtlStringMgr* stringManager)
    {
        return Store(s, new string(text));
    }

    public static ATL.g* ConstructString(ATL.g* s, ATL.g* source)
    {
        return Store(s, Text(source));
    }

    public static ATL.g* AssignString(ATL.g* s, ATL.g* source)
    {
        string text = Text(source);
        FinalizeString(s);
        return Store(s, text);
    }

    public static void FinalizeString(ATL.g* s)
    {
        Crt.delete((void*)*(int*)s);
    }

    public static int CompareString(ATL.g* s, char* other)
    {
        return string.CompareOrdinal(Text(s), new string(other));
    }

    public static char* GetStringBuffer(ATL.aa* s)
    {
        return (char*)*(int*)s;
    }

    public static ATL.IAtlStringMgr* AfxGetStringManager()
    {
        if (manager == null) {
            manager = (ATL.IAtlStringMgr*)Crt.@new(4);
        }
        return manager;
    }

    public static int AfxIsModuleDll()
    {
        return typeof(Mfc).Assembly.EntryPoint == null ? 1 : 0;
    }

    public static HINSTANCE__* AfxGetInstanceHandleHelper()
    {
        return (HINSTANCE__*)System.Runtime.InteropServices.Marshal.GetHINSTANCE(typeof(Mfc).Module);
    }

    /// <summary>
    /// Counts the attach (1) and detach (0) calls and reports success.
    /// </summary>
    public static int RawDllMain(HINSTANCE__* instance, uint reason, void* reserved)
    {
        if (reason == 1u) {
            RawDllMainAttaches++;
        }
        else if (reason == 0u) {
            RawDllMainDetaches++;
        }
        return 1;
    }
}
