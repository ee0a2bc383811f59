using System;
using System.Security.Cryptography;
using Prinemex.WebService.Logging.Impl;

namespace Prinemex.WebService.Impl.Common
{
	/// <summary>
	/// Factories for the SHA-1, SHA-256 and AES instances. Each method logs which of its two paths
	/// produced the instance, and each expects GlobalLog.Logger to be set.
	/// </summary>
	public static class CryptoServiceTools
	{
		#region SHA1

		/// <summary>
		/// Gets the crypto service instance for the SHA-1 algorithm. 
		/// When using the Windows FIPS policy 
		/// Security for Windows older than 7 / Windows Server 2008 R2, then the .Net Framework's 
		/// FIPS non-compliant default SHA-1 implementation must not be used 
		/// (it would throw an exception). Instead, Microsoft CryptoServiceProvider 
		/// should be used, which is based on the corresponding operating system 
		/// libraries and provides the FIPS-conformal implementation.
		/// </summary>
		/// <returns></returns>
		public static SHA1 GetSHA1CryptoService()
		{
			// An exception from Create() or from the log write is logged here. The method then
			// falls through to a second Create(), and an instance already created in the try is
			// discarded.
			try
			{
				SHA1 cryptoServer = SHA1.Create();
				GlobalLog.Logger.Write("CryptoServiceTools.GetSHA1CryptoService(): The operating system related implementation of SHA1 will be used.");
				return cryptoServer;
			}
			catch (Exception exception)
			{
				GlobalLog.Logger.WriteError(exception);
			}

			// This second attempt is not guarded, so a failure here propagates to the caller.
			SHA1 result = SHA1.Create();
			GlobalLog.Logger.Write("CryptoServiceTools.GetSHA1CryptoService(): The .NET framework related implementation of SHA1 will be used.");

			return result;
		}

		#endregion

		#region SHA256

		/// <summary>
		/// Gets the crypto service instance for the SHA256 algorithm. 
		/// Due to the windows version not XP or Vista is not FIPS 140-2  
		/// policy compliant we have to use this method to initilaize the 
		/// InitializeKey instance of the class PasswordDeriveBytes according to 
		/// http://support.microsoft.com/kb/811235/en-us. If the operating system 
		/// is too old, we fall back to the original .NET SHA256 crypto service 
		/// provider which may not be supported at all.
		/// 
		/// A prinemex logger IS expected to be defined.
		/// </summary>
		/// <returns></returns>
		public static SHA256 GetSHA256CryptoService()
		{
			// Same two-step pattern as SHA-1: a logged first attempt, then an unguarded retry.
			try
			{
				SHA256 cryptoServer = SHA256.Create();
				GlobalLog.Logger.Write("CryptoServiceTools.GetSHA256CryptoService(): The operating system related implementation of SHA256 will be used.");

				return cryptoServer;
			}
			catch (Exception exception)
			{
				GlobalLog.Logger.WriteError(exception);
			}

			SHA256 result = SHA256.Create();

			GlobalLog.Logger.Write("CryptoServiceTools.GetSHA256CryptoService(): The .NET framework related implementation of SHA256 will be used.");

			return result;
		}

		#endregion
		
		#region AES

		/// <summary>
		/// Gets the crypto service instance for the AES algorithm (which replaces RijndaelManaged). 
		/// Due to the windows version not XP or Vista is not FIPS 140-2 policy compliant we have 
		/// to use this method to initilaize the InitializeKey instance of the class PasswordDeriveBytes 
		/// according to http://support.microsoft.com/kb/811235/en-us. If the operating system 
		/// is too old, we fall back to the original .NET SHA256 crypto service provider which 
		/// may not be supported at all.
		/// </summary>
		/// <returns></returns>
		public static Aes GetAesCryptoService()
		{
			// Same two-step pattern as SHA-1: a logged first attempt, then an unguarded retry.
			try
			{
				Aes cryptoServer = Aes.Create();
				GlobalLog.Logger.Write("CryptoServiceTools.GetAesCryptoService(): The operating system related implementation of AES will be used.");

				return cryptoServer;
			}
			catch (Exception exception)
			{
				GlobalLog.Logger.WriteError(exception);
			}

			Aes result = Aes.Create();

			GlobalLog.Logger.Write("CryptoServiceTools.GetAesCryptoService(): The .NET framework related implementation of AES will be used.");

			return result;
		}

		#endregion
	}
}
