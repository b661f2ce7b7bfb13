using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;

namespace Jaldevo.Nvm.Clients
{
	/// <summary>
	/// What the sign-in window remembers between runs (HKCU\Software\Jaldevo\Nvm\SignIn): the ID, the password
	/// (encrypted for the Windows user with DPAPI) and the auto sign-in choice.
	/// </summary>
	public partial class SignInMemory
	{
		public const string RegistryKey = @"Software\Jaldevo\Nvm\SignIn";

		public string UserID { get; set; }
		public string Password { get; set; }
		public bool SaveID { get; set; }
		public bool SavePassword { get; set; }
		public bool SignInAuto { get; set; }

		public static SignInMemory Load()
		{
			var memory = new SignInMemory();
			try
			{
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKey))
				{
					if (key == null)
					{
						return memory;
					}
					memory.SaveID = Convert.ToBoolean(key.GetValue("SaveID", false));
					memory.SavePassword = Convert.ToBoolean(key.GetValue("SavePassword", false));
					memory.SignInAuto = Convert.ToBoolean(key.GetValue("SignInAuto", false));
					memory.UserID = memory.SaveID ? key.GetValue("UserID") as string : null;
					if (memory.SavePassword && key.GetValue("Password") is byte[] secret)
					{
						memory.Password = Unprotect(secret);
					}
				}
			}
			catch (Exception ex) when (ex is FormatException || ex is Win32Exception || ex is UnauthorizedAccessException)
			{
				System.Diagnostics.Trace.WriteLine("SignInMemory: " + ex.Message);
			}
			return memory;
		}

		/// <summary>Writes the choices; the ID and password only when they are to be saved.</summary>
		public void Save()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKey))
			{
				key.SetValue("SaveID", SaveID);
				key.SetValue("SavePassword", SavePassword);
				key.SetValue("SignInAuto", SignInAuto);
				if (SaveID && !string.IsNullOrEmpty(UserID))
					key.SetValue("UserID", UserID);
				else
					key.DeleteValue("UserID", false);
				if (SavePassword && !string.IsNullOrEmpty(Password))
					key.SetValue("Password", Protect(Password), RegistryValueKind.Binary);
				else
					key.DeleteValue("Password", false);
			}
		}

		#region DPAPI

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct DataBlob
		{
			public int Size;
			public IntPtr Data;
		}

		[DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
		static extern bool CryptProtectData(ref DataBlob dataIn, string description, IntPtr entropy, IntPtr reserved, IntPtr prompt, int flags, ref DataBlob dataOut);

		[DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
		static extern bool CryptUnprotectData(ref DataBlob dataIn, IntPtr description, IntPtr entropy, IntPtr reserved, IntPtr prompt, int flags, ref DataBlob dataOut);

		[DllImport("kernel32.dll")]
		static extern IntPtr LocalFree(IntPtr handle);

		const int UiForbidden = 0x1;

		static byte[] Protect(string text)
		{
			return Transform(Encoding.UTF8.GetBytes(text), true);
		}

		static string Unprotect(byte[] secret)
		{
			return Encoding.UTF8.GetString(Transform(secret, false));
		}

		static byte[] Transform(byte[] input, bool protect)
		{
			var dataIn = new DataBlob { Size = input.Length, Data = Marshal.AllocHGlobal(input.Length) };
			var dataOut = new DataBlob();
			try
			{
				Marshal.Copy(input, 0, dataIn.Data, input.Length);
				bool ok = protect
					? CryptProtectData(ref dataIn, "Jaldevo NVM", IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, UiForbidden, ref dataOut)
					: CryptUnprotectData(ref dataIn, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, UiForbidden, ref dataOut);
				if (!ok)
				{
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}
				var result = new byte[dataOut.Size];
				Marshal.Copy(dataOut.Data, result, 0, dataOut.Size);
				return result;
			}
			finally
			{
				Marshal.FreeHGlobal(dataIn.Data);
				if (dataOut.Data != IntPtr.Zero)
				{
					LocalFree(dataOut.Data);
				}
			}
		}

		#endregion
	}
}
