using System;
using System.Text;

namespace Alralio.Device_ManagedCpp.TopazManaged
{
    /// <summary>
    /// The module's helpers that copy strings into and out of the native records' text buffers.
    /// </summary>
    static class Module1
    {
        /// <summary>
        /// Writes text as single-byte characters, cut to size - 1 bytes and zero-terminated.
        /// </summary>
        public static unsafe void fc(byte* buffer, int size, string text)
        {
            write(buffer, size, Encoding.Default.GetBytes(text));
        }

        /// <summary>
        /// Writes text as UTF-8, cut to size - 1 bytes and zero-terminated.
        /// </summary>
        public static unsafe void fe(byte* buffer, int size, string text)
        {
            write(buffer, size, Encoding.UTF8.GetBytes(text));
        }

        /// <summary>
        /// Reads the zero-terminated UTF-8 string that starts at buffer.
        /// </summary>
        public static unsafe void ff(ref string text, byte* buffer)
        {
            int length = 0;
            while (buffer[length] != 0)
            {
                ++length;
            }
            text = new string((sbyte*)buffer, 0, length, Encoding.UTF8);
        }

        private static unsafe void write(byte* buffer, int size, byte[] bytes)
        {
            int length = Math.Min(bytes.Length, size - 1);
            for (int i = 0; i < length; ++i)
            {
                buffer[i] = bytes[i];
            }
            buffer[length] = 0;
        }
    }
}
