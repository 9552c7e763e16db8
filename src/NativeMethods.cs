/*
 * Win32 imports from kernel32: GetTempFileName writes a new temp file path into a caller-sized
 * buffer, and the two constants are flags for GetTimeFormat.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace TORSARA
{
    internal static class NativeMethods
    {
        public const int LOCALE_USER_DEFAULT = 0x0400;
        public const int TIME_NOSECONDS = 0x00000002;

         [DllImport("kernel32", CharSet = CharSet.Unicode)]
        public static extern bool GetTimeFormat(int locale, int flags, IntPtr time, IntPtr format, [Out] StringBuilder timeStr, int count);

         [DllImport("kernel32", CharSet = CharSet.Unicode)]
         public static extern int GetTempFileName(string pathName, string prefixString, int unique, [Out] StringBuilder tempFileName);


    } 
}
