/*
 * Holds one native verifier pointer, created in the constructor.
 * UpdateSignatureVerificationCertificates and VerifySignature each copy managed byte ranges into
 * new unmanaged buffers, call the native routine with that pointer, release the buffers, then
 * throw if the result is nonzero.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Obrotro.PasswordManager.Service
{
	public class DataIntegrityCommon
	{
		private unsafe bd* native;

		public unsafe DataIntegrityCommon()
		{
			bd* ptr = (bd*)NativeMethods.Allocate(4u);
			bool constructed = false;
			try
			{
				if (ptr != null)
				{
					this.native = NativeMethods.ConstructVerifier(ptr);
					constructed = true;
				}
				else
				{
					// With a failed allocation the object still exists, and the null pointer is
					// passed unchanged to later native calls.
					this.native = null;
					constructed = true;
				}
			}
			finally
			{
				// constructed stays false only if ConstructVerifier throws; the raw block is then
				// released so it is not lost.
				if (!constructed)
				{
					NativeMethods.Release(ptr);
				}
			}
		}

		public unsafe void UpdateSignatureVerificationCertificates(byte[] certStore, int certStoreOffset, int certStoreCount)
		{
			// Copies certStore from certStoreOffset for certStoreCount bytes; offset 10 and count
			// 100 copy bytes 10 to 109.
			byte* ptr = (byte*)NativeMethods.Allocate((uint)certStoreCount);
			if (ptr == null)
			{
				throw new Win32Exception(14);
			}
			IntPtr hglobal = (IntPtr)ptr;
			Marshal.Copy(certStore, certStoreOffset, hglobal, certStoreCount);
			uint errorCode = NativeMethods.UpdateCertificates(this.native, ptr, (uint)certStoreCount);
			// The buffer is released before the result is checked, so it is freed on both success
			// and failure; errors here skip CreateException's mapping.
			NativeMethods.Release(ptr);
			if (errorCode != 0)
			{
				throw new Win32Exception((int)errorCode);
			}
		}

		public unsafe void VerifySignature(byte[] data, int dataOffset, int dataCount, byte[] signature, int signatureOffset, int signatureCount)
		{
			byte* ptr = (byte*)NativeMethods.Allocate((uint)dataCount);
			if (ptr == null)
			{
				throw new Win32Exception(14);
			}
			IntPtr hglobal = (IntPtr)ptr;
			Marshal.Copy(data, dataOffset, hglobal, dataCount);
			byte* signaturePtr = (byte*)NativeMethods.Allocate((uint)signatureCount);
			if (signaturePtr == null)
			{
				// The data buffer already exists at this point, so it is freed before throwing.
				NativeMethods.Release(ptr);
				throw new Win32Exception(14);
			}
			IntPtr signatureHandle = (IntPtr)signaturePtr;
			Marshal.Copy(signature, signatureOffset, signatureHandle, signatureCount);
			uint errorCode = NativeMethods.VerifySignature(this.native, ptr, (uint)dataCount, signaturePtr, (uint)signatureCount);
			NativeMethods.Release(ptr);
			NativeMethods.Release(signaturePtr);
			if (errorCode != 0)
			{
				// Failures here go through CreateException, so its two mapped codes surface as
				// their dedicated exception types.
				throw NativeMethods.CreateException((int)errorCode);
			}
		}
	}
}
