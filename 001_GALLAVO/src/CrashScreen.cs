using System;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// Shows the error text of a crash in a message box before the game exits. The box is SDL's own
/// (the library the game window runs on), opened on a separate thread. The constructor waits until
/// the box is closed, but no longer than closeWaitTime, so a crash on a machine with no one to
/// click the box still exits.
/// </summary>
public class CrashScreen
{
    private static readonly int closeWaitTime = 10000;     //ms
    private static readonly uint messageBoxError = 0x10;   //SDL_MESSAGEBOX_ERROR

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate int ShowSimpleMessageBox(uint flags,
                                              [MarshalAs(UnmanagedType.LPUTF8Str)] string title,
                                              [MarshalAs(UnmanagedType.LPUTF8Str)] string message,
                                              IntPtr window);

    public CrashScreen(string errorStr)
    {
        ShowSimpleMessageBox show = GetMessageBoxFunction();
        if (show == null)
        {
            return;
        }

        // A background thread does not keep the process alive once the game has exited.
        Thread thread = new Thread(() => show(messageBoxError, "Crash", errorStr, IntPtr.Zero));
        thread.IsBackground = true;
        thread.Start();
        thread.Join(closeWaitTime);
    }

    /// <summary>
    /// The SDL library is already loaded by the game window, so this finds that copy, searching
    /// where the program's own native libraries are looked for.
    /// </summary>
    private static ShowSimpleMessageBox GetMessageBoxFunction()
    {
        string[] names = { "libSDL2-2.0.so.0", "SDL2.dll", "libSDL2-2.0.0.dylib" };
        foreach (string name in names)
        {
            IntPtr library;
            IntPtr function;
            if (NativeLibrary.TryLoad(name, typeof(CrashScreen).Assembly, null, out library) &&
                NativeLibrary.TryGetExport(library, "SDL_ShowSimpleMessageBox", out function))
            {
                return Marshal.GetDelegateForFunctionPointer<ShowSimpleMessageBox>(function);
            }
        }
        return null;
    }
}
