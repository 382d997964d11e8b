/*
 * P/Invoke declarations for the native Hunspell C API in libhunspell.dll, all using the cdecl
 * convention. SpellCheck keeps the handle returned by hunspell_initialize, passes it to every
 * other call, and releases it with hunspell_uninitialize. Strings are marshalled as ANSI char
 * pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace Telvinia.Data.SpellCheck
{
    internal sealed class HunspellWrappers
    {
        /// <summary>
        /// Takes the affix file first, then the dictionary file, and returns the handle that the
        /// other functions need.
        /// </summary>
        [DllImport("libhunspell.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr hunspell_initialize([MarshalAs(UnmanagedType.LPStr)] string afffile, [MarshalAs(UnmanagedType.LPStr)] string dictfile);

        [DllImport("libhunspell.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void hunspell_uninitialize(IntPtr context);

        /// <summary>
        /// The native int result is marshalled as a 4-byte BOOL, so any nonzero value means the
        /// word is accepted.
        /// </summary>
        [DllImport("libhunspell.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool hunspell_spell(IntPtr context, [MarshalAs(UnmanagedType.LPStr)] string word);

        /// <summary>
        /// Returns how many strings are in the native array written to suggs. That array must be
        /// released with hunspell_suggest_free, passing the same count.
        /// </summary>
        [DllImport("libhunspell.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int hunspell_suggest(IntPtr context, [MarshalAs(UnmanagedType.LPStr)] string word, out IntPtr suggs);

        [DllImport("libhunspell.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int hunspell_analyze(IntPtr context, [MarshalAs(UnmanagedType.LPStr)] string word, out IntPtr suggs);

        [DllImport("libhunspell.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int hunspell_stem(IntPtr context, [MarshalAs(UnmanagedType.LPStr)] string word, out IntPtr suggs);

        [DllImport("libhunspell.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void hunspell_suggest_free(IntPtr context, IntPtr suggs, int len);

        [DllImport("libhunspell.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int hunspell_add(IntPtr context, [MarshalAs(UnmanagedType.LPStr)] string word);

        [DllImport("libhunspell.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr hunspell_get_dic_encoding(IntPtr context);
    }
}
