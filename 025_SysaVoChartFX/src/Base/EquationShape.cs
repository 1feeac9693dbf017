/*
 * Declares internal enums and an interface that maps a Type and a name to a string, with a
 * ValueFlags value passed by reference.
 */
using System;
#pragma warning disable 1591

namespace SysaVo.ChartFX.Base
{
	/// <summary>
	/// Bits 0–17 and 24–28 each hold one single-bit value, while bits 20–23 hold a four-bit code
	/// from 1 to 11, so 0x300000 also matches a mask test for 0x100000 or 0x200000.
	/// </summary>
	internal enum ValueFlags
	{
		Value1 = 1,
		Value2 = 2,
		Value4 = 4,
		Value8 = 8,
		Value16 = 0x10,
		Value32 = 0x20,
		Value64 = 0x40,
		Value128 = 0x80,
		Value256 = 0x100,
		Value512 = 0x200,
		Value1024 = 0x400,
		Value2048 = 0x800,
		Value4096 = 0x1000,
		Value8192 = 0x2000,
		Value16384 = 0x4000,
		Value32768 = 0x8000,
		Value65536 = 0x10000,
		Value131072 = 0x20000,
		Value16777216 = 0x1000000,
		Value33554432 = 0x2000000,
		Value67108864 = 0x4000000,
		Value134217728 = 0x8000000,
		Value268435456 = 0x10000000,
		Value1048576 = 0x100000,
		Value2097152 = 0x200000,
		Value3145728 = 0x300000,
		Value4194304 = 0x400000,
		Value5242880 = 0x500000,
		Value6291456 = 0x600000,
		Value7340032 = 0x700000,
		Value8388608 = 0x800000,
		Value9437184 = 0x900000,
		Value10485760 = 0xA00000,
		Value11534336 = 0xB00000
	}
    internal interface ITypeNameResolver
    {
        string ResolveTypeName(Type type, string name, ref SysaVo.ChartFX.Base.ValueFlags flags);
    }
	internal enum StateKind
	{
		Kind0,
		Kind1,
		Kind2,
		Kind3
	}
}
