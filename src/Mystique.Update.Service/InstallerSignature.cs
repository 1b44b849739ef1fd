using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Mystique.Update.Service;

/// <summary>
/// Lets only an installer that Windows trusts (WinVerifyTrust) and that the publisher of this
/// service signed run with the service's rights.
/// </summary>
internal static class InstallerSignature
{
	private const uint NoUi = 2;

	private const uint RevokeWholeChain = 1;

	private const uint ChoiceFile = 1;

	private const uint RevocationCheckChainExcludeRoot = 0x80;

	private static readonly Guid GenericVerifyV2 = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");

	internal static bool IsFromServicePublisher(string path)
	{
		try
		{
			X509Certificate installer = X509Certificate.CreateFromSignedFile(path);
			X509Certificate service = X509Certificate.CreateFromSignedFile(Assembly.GetExecutingAssembly().Location);
			return installer.Subject == service.Subject && IsTrusted(path);
		}
		catch (CryptographicException)
		{
			return false;
		}
		catch (DllNotFoundException)
		{
			return false;
		}
	}

	private static bool IsTrusted(string path)
	{
		WinTrustFileInfo fileInfo = new WinTrustFileInfo
		{
			StructSize = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo)),
			FilePath = path
		};
		IntPtr fileInfoPointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustFileInfo)));
		try
		{
			Marshal.StructureToPtr(fileInfo, fileInfoPointer, fDeleteOld: false);
			WinTrustData data = new WinTrustData
			{
				StructSize = (uint)Marshal.SizeOf(typeof(WinTrustData)),
				UIChoice = NoUi,
				RevocationChecks = RevokeWholeChain,
				UnionChoice = ChoiceFile,
				FileInfo = fileInfoPointer,
				ProvFlags = RevocationCheckChainExcludeRoot
			};
			return WinVerifyTrust(IntPtr.Zero, GenericVerifyV2, ref data) == 0;
		}
		finally
		{
			Marshal.DestroyStructure(fileInfoPointer, typeof(WinTrustFileInfo));
			Marshal.FreeHGlobal(fileInfoPointer);
		}
	}

	[DllImport("wintrust.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
	private static extern int WinVerifyTrust(IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] Guid actionId, ref WinTrustData data);

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	private struct WinTrustFileInfo
	{
		public uint StructSize;

		public string FilePath;

		public IntPtr File;

		public IntPtr KnownSubject;
	}

	[StructLayout(LayoutKind.Sequential)]
	private struct WinTrustData
	{
		public uint StructSize;

		public IntPtr PolicyCallbackData;

		public IntPtr SipClientData;

		public uint UIChoice;

		public uint RevocationChecks;

		public uint UnionChoice;

		public IntPtr FileInfo;

		public uint StateAction;

		public IntPtr StateData;

		public IntPtr UrlReference;

		public uint ProvFlags;

		public uint UIContext;

		public IntPtr SignatureSettings;
	}
}
