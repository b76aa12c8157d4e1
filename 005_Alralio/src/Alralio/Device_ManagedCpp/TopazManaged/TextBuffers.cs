using System;
using System.Text;

namespace Alralio.Device_ManagedCpp.TopazManaged
{
    /// <summary>
    /// Helpers that copy strings into and out of the native records' text buffers.
    /// </summary>
    static class TextBuffers
    {
        /// <summary>
        /// Writes text in the ANSI code page (Encoding.Default), cut to size - 1 bytes and
        /// zero-terminated.
        /// </summary>
        public static unsafe void WriteAnsi(byte* buffer, int size, string text)
        {
            write(buffer, size, Encoding.Default.GetBytes(text));
        }

        /// <summary>
        /// Writes text as UTF-8, cut to size - 1 bytes and zero-terminated.
        /// </summary>
        public static unsafe void WriteUtf8(byte* buffer, int size, string text)
        {
            write(buffer, size, Encoding.UTF8.GetBytes(text));
        }

        /// <summary>
        /// Reads the zero-terminated UTF-8 string that starts at buffer.
        /// </summary>
        public static unsafe void ReadUtf8(ref string text, byte* buffer)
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
