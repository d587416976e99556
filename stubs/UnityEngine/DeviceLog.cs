// Stands in for the Unity engine's devices: what the speaker, screen, ads and Android would do is
// printed as one line, and kept for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class DeviceLog
    {
        public static readonly List<string> Lines = new List<string>();

        internal static void Write(string line)
        {
            Lines.Add(line);
            Console.WriteLine("  * " + line);
        }
    }
}
