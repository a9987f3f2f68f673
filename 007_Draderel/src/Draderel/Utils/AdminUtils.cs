/*
 * Checks whether the current process has administrator rights, validates local or domain account
 * credentials, and launches a program under other credentials. CheckUserCredentials first calls
 * CheckUserExists, then IsDomain to choose between a domain and a machine PrincipalContext. It
 * then tries several ValidateCredentials variants until one succeeds. Both lookup methods query
 * the machine context first, so a local account with the given SAM name always takes precedence
 * over a domain account of the same name. Domain lookups that throw are reported as false.
 */
using System;
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using System.Security.Principal;
using System.Windows.Forms;

namespace Draderel.Utils
{
	public static class AdminUtils
	{
		public static bool IsAdministrator()
		{
			// Any exception while reading the current Windows identity yields false instead of
			// propagating.
			try
			{
				var identity = WindowsIdentity.GetCurrent();
				var principal = new WindowsPrincipal(identity);
				return principal.IsInRole(WindowsBuiltInRole.Administrator);
			}
			catch
			{
				return false;
			}
		}

		public static void StartAsAdminUser(string user, string pass, string domain, string path, bool killCurrentApplication, string[] arguments)
		{
			var arg = string.Format("{0}: \"{1}\"",
				TextUtils.HasContent(domain, false) ? string.Format("{0}\\{1}", domain, user) : user,
				path);
			MessageBox.Show(arg);

			Process process = new Process();
			ProcessStartInfo startInfo = new ProcessStartInfo();
			startInfo.WindowStyle = ProcessWindowStyle.Hidden;
			startInfo.FileName = path;
			startInfo.UserName = user;
			// ProcessStartInfo.Password needs a SecureString, so the plain password is wrapped
			// through NetworkCredential.
			startInfo.Password = new System.Net.NetworkCredential(string.Empty, pass).SecurePassword;
			startInfo.Domain = domain;
			// Starting a process under another user's credentials requires UseShellExecute to be
			// false.
			startInfo.UseShellExecute = false;
			process.StartInfo = startInfo;
			try
			{
				process.Start();
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}

			// A failed start only shows its message, so the current application still exits when
			// requested, even if no new process is running.
			if (killCurrentApplication)
			{
				Environment.Exit(0);
			}
		}

		/// <summary>
		/// True only when no local machine account has the SAM name and the domain context finds a
		/// user by name.
		/// </summary>
		public static bool IsDomain(string user, string domain)
		{
			using (var localPrincipalContext = new PrincipalContext(ContextType.Machine))
			{
				if (UserPrincipal.FindByIdentity(localPrincipalContext, IdentityType.SamAccountName, user) != null)
					return false;
			}
			try
			{
				// Creating the domain context can throw, for example when the domain cannot be
				// reached; the catch turns that into false.
				using (var domainPrincipalContext = new PrincipalContext(ContextType.Domain, domain))
				{
					return UserPrincipal.FindByIdentity(domainPrincipalContext, IdentityType.Name, user) != null;
				}
			}
			catch
			{
				return false;
			}
		}
		public static bool CheckUserExists(string user, string domain)
		{
			using (var localPrincipalContext = new PrincipalContext(ContextType.Machine))
			{
				if (UserPrincipal.FindByIdentity(localPrincipalContext, IdentityType.SamAccountName, user) != null)
					return true;
			}
			try
			{
				using(var domainPrincipalContext = new PrincipalContext(ContextType.Domain, domain))
				{
					return UserPrincipal.FindByIdentity(domainPrincipalContext, IdentityType.Name, user) != null;
				}
			}
			catch
			{
				return false;
			}
		}
		public static bool CheckUserCredentials(string user, string pass, string domain)
		{
			// Without an account that is known locally or in the domain, no credential check is
			// attempted.
			if (!CheckUserExists(user, domain))
				return false;

			var isValid = false;
			if (IsDomain(user, domain))
			{
				using (var domainPrincipalContext = new PrincipalContext(ContextType.Domain, domain))
				{
					isValid = domainPrincipalContext.ValidateCredentials(user, pass);
				}
				if (isValid) return true;
				using (var domainPrincipalContext = new PrincipalContext(ContextType.Domain, domain))
				{
					isValid = domainPrincipalContext.ValidateCredentials(user, pass, ContextOptions.Negotiate);
				}
				if (isValid) return true;
				using (var domainPrincipalContext = new PrincipalContext(ContextType.Domain, domain))
				{
					isValid = domainPrincipalContext.ValidateCredentials($@"{domain}\{user}", pass);
				}
				if (isValid) return true;
				using (var domainPrincipalContext = new PrincipalContext(ContextType.Domain, domain))
				{
					isValid = domainPrincipalContext.ValidateCredentials($@"{domain}\{user}", pass, ContextOptions.Negotiate);
				}
				return isValid;
			}
			else
			{
				// Local accounts are tried with default options first, then with Negotiate.
				using (var localPrincipalContext = new PrincipalContext(ContextType.Machine))
				{
					isValid = localPrincipalContext.ValidateCredentials(user, pass);
				}
				if (isValid) return true;
				using (var localPrincipalContext = new PrincipalContext(ContextType.Machine))
				{
					isValid = localPrincipalContext.ValidateCredentials(user, pass, ContextOptions.Negotiate);
				}
				return isValid;
			}
		}
	}
}
