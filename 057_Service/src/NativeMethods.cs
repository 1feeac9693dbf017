/*
 * Declares the native calls behind a signature verifier (raw memory allocation and release,
 * verifier construction and destruction, certificate loading, signature checks and a query) and
 * turns native error codes into managed exceptions. DataIntegrityCommon allocates a block, passes
 * it to ConstructVerifier, then stores the returned pointer for the later calls.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Obrotro.PasswordManager.Service;

internal class NativeMethods
{
	/// <summary>
	/// Returns unmanaged memory of the given byte count; callers treat null as failure and free
	/// blocks they no longer need through Release.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* Allocate(uint size);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe bd* ConstructVerifier(bd* verifier);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe void DestructVerifier(bd* verifier);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe uint VerifySignature(bd* verifier, byte* data, uint dataCount, byte* signature, uint signatureCount);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe uint UpdateCertificates(bd* verifier, byte* certStore, uint certStoreCount);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe uint QueryVerifier(bd* verifier, f* result);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void Release(void* memory);

	/// <summary>
	/// Two specific codes become the dedicated exception types, each built with a Win32Exception
	/// for the same code; every other value, including zero, becomes a plain Win32Exception.
	/// </summary>
	internal static Exception CreateException(int error)
	{
		if (error == -2146885628)
		{
			return new CertificateNotFoundException(new Win32Exception(-2146885628));
		}
		if (error == -2146893818)
		{
			return new InvalidSignatureException(new Win32Exception(-2146893818));
		}
		return new Win32Exception(error);
	}
}
