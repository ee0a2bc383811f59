using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;
using System.Security.Permissions;
using Prinemex.WebService.Authentication;

namespace Prinemex.WebService.Impl.Context
{
	/// <summary>
	/// Purpose: Supports the use of the UserImpersonation () and Undo () methods
	/// and the IDisposable interface for objects of type Windows Identity. 
	/// Enables the simple peripheral impersonation in code blocks 
	/// with the statement 'using'.
	/// </summary>
	public class WrapperImpersonationContext :
		IDisposable
	{
		#region Private Members

		/// <summary>
		/// Win32 LOGON32_ constants passed to LogonUser as the provider and the logon type.
		/// </summary>
		private const int LOGON32_PROVIDER_DEFAULT = 0;

		private const int LOGON32_LOGON_INTERACTIVE = 2;

		/// <summary>
		/// The authentication context used for the impersonation.
		/// </summary>
		private readonly IAuthenticationContext authenticationContext;

		private IntPtr token;

		private WindowsImpersonationContext windowsImpersonationContext;

		#endregion Private Members

		/// <summary>
		/// True only between a successful Enter and the next Leave.
		/// </summary>
		public bool IsInContext
		{
			get
			{
				return this.windowsImpersonationContext != null;
			}
		}

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="WrapperImpersonationContext" /> class.
		/// </summary>
		/// <param name="authenticationContext">The authentication context.</param>
		public WrapperImpersonationContext(IAuthenticationContext authenticationContext)
		{
			if (authenticationContext == null)
			{
				throw new ArgumentNullException("authenticationContext");
			}

			this.authenticationContext = authenticationContext;
		}

		#endregion Constructors

		/// <summary>
		/// Logons the user.
		/// </summary>
		/// <param name="lpszUsername">Name of the LPSZ username.</param>
		/// <param name="lpszDomain">Name of the LPSZ domain.</param>
		/// <param name="lpszPassword">The LPSZ password.</param>
		/// <param name="dwLogonType">Type of the dw logon.</param>
		/// <param name="dwLogonProvider">The dw logon provider.</param>
		/// <param name="phToken">The pointer to Token.</param>
		/// <returns>
		/// True if operation was successful otherwise false.
		/// </returns>
		[DllImport("advapi32.dll", SetLastError = true)]
		public static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, ref IntPtr phToken);

		#region Windws API Methods

		/// <summary>
		/// Closes the handle.
		/// </summary>
		/// <param name="handle">The handle.</param>
		/// <returns></returns>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		public static extern bool CloseHandle(IntPtr handle);

		#endregion Windws API Methods

		#region Impersonation

		/// <summary>
		/// Enters the impersonation context.
		/// </summary>
		[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
		public void Enter()
		{
			// Anonymous mode never impersonates. A second Enter while already impersonating does
			// nothing.
			if (this.IsInContext ||
				this.authenticationContext.AuthenticationMode == EAuthenticationModes.Anonymous)
			{
				return;
			}

			if (this.authenticationContext.LoginCredentials == null)
			{
				throw new InvalidOperationException("Invalid login credentials found during impersonation: null");
			}

			this.token = IntPtr.Zero;
			switch (this.authenticationContext.AuthenticationMode)
			{
				case EAuthenticationModes.Basic:
				case EAuthenticationModes.NTLMPasswordBased:
					// Basic and NTLMPasswordBased log in with the plain password. SetLastError on
					// the import is what lets GetLastWin32Error report the cause.
					if (!LogonUser(this.authenticationContext.LoginCredentials.Name, this.authenticationContext.LoginCredentials.Domain, this.authenticationContext.LoginCredentials.Password, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, ref this.token))
					{
						throw new System.ComponentModel.Win32Exception(System.Runtime.InteropServices.Marshal.GetLastWin32Error());
					}
					break;

				case EAuthenticationModes.NTLMPassthrough:
					// The token belongs to the caller, so Leave does not close it.
					this.token = new IntPtr(this.authenticationContext.IdentityToken);
					break;

				default:
					throw new InvalidOperationException("Invalid authentication mode found during impersonation: " + this.authenticationContext.AuthenticationMode);
			}

			var wi = new WindowsIdentity(this.token);
			this.windowsImpersonationContext = wi.Impersonate();
		}

		/// <summary>
		/// Undoes the impersonation if it was done previously.
		/// Calling it more than once is ok.
		/// </summary>
		[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
		public void Leave()
		{
			if (!this.IsInContext)
			{
				return;
			}

			// Undo runs before the token handle is closed.
			if (this.windowsImpersonationContext != null)
			{
				this.windowsImpersonationContext.Undo();
			}

			// Only tokens obtained from LogonUser are closed here.
			if (this.token != IntPtr.Zero &&
				this.authenticationContext.AuthenticationMode != EAuthenticationModes.NTLMPassthrough)
			{
				CloseHandle(this.token);
			}

			// Cleared last, so IsInContext stays true until cleanup is done. Afterwards Leave is a
			// no-op.
			this.windowsImpersonationContext = null;
		}

		#endregion Impersonation

		#region IDisposable implementation

		/// <summary>
		/// Leave() is called by the Dispose() method.
		/// </summary>
		public void Dispose()
		{
			// Lets a using block restore the original identity even when the block throws.
			this.Leave();
		}

		#endregion IDisposable implementation
	}
}
