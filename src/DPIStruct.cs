/*
 * Holds the horizontal and vertical resolution and a 4-byte units code, passed by ref to the
 * writers.
 */
using System.Runtime.InteropServices;

namespace IS3
{
    public struct DPIStruct
    {
        public uint uDPIx;
        public uint uDPIy;
        [MarshalAs(UnmanagedType.U4)]
        public enumDPIUnits uDPIUints;
    }
}
