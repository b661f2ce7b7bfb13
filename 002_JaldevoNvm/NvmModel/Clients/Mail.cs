using Jaldevo.Server;

namespace Jaldevo.Nvm
{
	/// <summary>Sends e-mail through the server.</summary>
	public static partial class EmailHelper
	{
		/// <summary>Answers false when the server refused the message.</summary>
		public static bool SendEmail(string to, string subject, string body, string attachmentPath)
		{
			try
			{
				NvmServer.Shared.SendEmail(to, subject, body, string.IsNullOrEmpty(attachmentPath) ? null : attachmentPath);
				return true;
			}
			catch (System.IO.IOException)
			{
				return false;
			}
		}
	}

	/// <summary>The server connection used by the sharing windows.</summary>
	public static partial class HubConnectionHelper
	{
		public static bool SendEmail(string to, string subject, string body, string attachmentPath)
		{
			return EmailHelper.SendEmail(to, subject, body, attachmentPath);
		}
	}

	/// <summary>The vessel service's administrator of the signed-in account.</summary>
	public partial class VesselServiceAdmin
	{
		public string UserId { get; set; }
		public bool IsSystemAdmin { get; set; }
	}

	public static partial class VesselServiceHelper
	{
		/// <summary>Set for a manager account (never a system administrator here); null otherwise.</summary>
		public static VesselServiceAdmin Admin
		{
			get
			{
				ServerSession session = NvmServer.Shared.Session;
				return session != null && session.IsManager ? new VesselServiceAdmin { UserId = session.UserId, IsSystemAdmin = false } : null;
			}
		}
	}
}
