/*
 * Adds one access rule for a named account to the access list of a directory or a file. Each
 * method reads the current security descriptor, appends the rule to that copy and writes the whole
 * descriptor back.
 */
using System.IO;
using System.Security.AccessControl;

namespace Helper
{
	/// <summary>
	/// Setzt Zugriffsrechte eines Kontos auf ein Verzeichnis.
	/// </summary>
	public static class SecurityDirectory
	{
		public static void AddDirectorySecurity(string path, string account, FileSystemRights rights, AccessControlType controlType)
		{
			DirectoryInfo dInfo = new DirectoryInfo(path);
			DirectorySecurity dSecurity = dInfo.GetAccessControl();
			// The rule only changes the copy read above, so the directory keeps its old rights
			// until SetAccessControl writes it back.
			dSecurity.AddAccessRule(new FileSystemAccessRule(account, rights, controlType));
			dInfo.SetAccessControl(dSecurity);
		}
	}

	/// <summary>
	/// Setzt Zugriffsrechte eines Kontos auf eine Datei.
	/// </summary>
	public static class SecurityFile
	{
		public static void AddFileSecurity(string file, string account, FileSystemRights rights, AccessControlType controlType)
		{
			FileSecurity fSecurity = File.GetAccessControl(file);
			fSecurity.AddAccessRule(new FileSystemAccessRule(account, rights, controlType));
			File.SetAccessControl(file, fSecurity);
		}
	}
}
