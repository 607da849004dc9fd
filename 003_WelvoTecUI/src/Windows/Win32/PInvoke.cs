// Hand-written in place of the Microsoft.Windows.CsWin32 source generator's output (not served):
// only the functions that the code calls, with the friendly overloads it uses.
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.Storage.FileSystem;
using Windows.Win32.System.LibraryLoader;
using Windows.Win32.UI.Shell;
using Windows.Win32.UI.WindowsAndMessaging;

namespace Windows.Win32;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.296+7db75b4971.RR")]
internal static unsafe partial class PInvoke
{
    [DllImport("USER32.dll", ExactSpelling = true, SetLastError = true)]
    internal static extern BOOL DestroyIcon(HICON hIcon);

    [DllImport("SHELL32.dll", ExactSpelling = true, EntryPoint = "ExtractIconExW")]
    private static extern uint ExtractIconEx(char* lpszFile, int nIconIndex, HICON* phiconLarge, HICON* phiconSmall, uint nIcons);

    internal static uint ExtractIconEx(string lpszFile, int nIconIndex, Span<HICON> phiconLarge, Span<HICON> phiconSmall)
    {
        // The generator's friendly overload passes the shorter span's length as the icon count.
        uint nIcons = (uint)Math.Min(phiconLarge.Length, phiconSmall.Length);
        fixed (char* lpszFileLocal = lpszFile)
        fixed (HICON* phiconLargeLocal = phiconLarge)
        fixed (HICON* phiconSmallLocal = phiconSmall)
        {
            return ExtractIconEx(lpszFileLocal, nIconIndex, phiconLargeLocal, phiconSmallLocal, nIcons);
        }
    }

    [DllImport("SHELL32.dll", ExactSpelling = true, EntryPoint = "SHGetFileInfoW")]
    private static extern nuint SHGetFileInfo(char* pszPath, FILE_FLAGS_AND_ATTRIBUTES dwFileAttributes, SHFILEINFOW* psfi, uint cbFileInfo, SHGFI_FLAGS uFlags);

    internal static nuint SHGetFileInfo(string pszPath, FILE_FLAGS_AND_ATTRIBUTES dwFileAttributes, ref SHFILEINFOW psfi, SHGFI_FLAGS uFlags)
    {
        fixed (char* pszPathLocal = pszPath)
        fixed (SHFILEINFOW* psfiLocal = &psfi)
        {
            return SHGetFileInfo(pszPathLocal, dwFileAttributes, psfiLocal, (uint)sizeof(SHFILEINFOW), uFlags);
        }
    }

    [DllImport("USER32.dll", ExactSpelling = true, EntryPoint = "LoadStringW", SetLastError = true)]
    private static extern int LoadString(nint hInstance, uint uID, char* lpBuffer, int cchBufferMax);

    internal static int LoadString(SafeHandle hInstance, uint uID, Span<char> lpBuffer, int cchBufferMax)
    {
        if (cchBufferMax > lpBuffer.Length)
            throw new ArgumentOutOfRangeException(nameof(cchBufferMax));

        bool hInstanceAddRef = false;
        try
        {
            hInstance.DangerousAddRef(ref hInstanceAddRef);
            fixed (char* lpBufferLocal = lpBuffer)
            {
                return LoadString(hInstance.DangerousGetHandle(), uID, lpBufferLocal, cchBufferMax);
            }
        }
        finally
        {
            if (hInstanceAddRef)
                hInstance.DangerousRelease();
        }
    }

    [DllImport("KERNEL32.dll", ExactSpelling = true, EntryPoint = "LoadLibraryExW", SetLastError = true)]
    private static extern nint LoadLibraryEx(char* lpLibFileName, HANDLE hFile, LOAD_LIBRARY_FLAGS dwFlags);

    internal static FreeLibrarySafeHandle LoadLibraryEx(string lpLibFileName, LOAD_LIBRARY_FLAGS dwFlags)
    {
        fixed (char* lpLibFileNameLocal = lpLibFileName)
        {
            return new FreeLibrarySafeHandle(LoadLibraryEx(lpLibFileNameLocal, default, dwFlags), ownsHandle: true);
        }
    }

    [DllImport("KERNEL32.dll", ExactSpelling = true, SetLastError = true)]
    internal static extern BOOL FreeLibrary(nint hLibModule);
}
