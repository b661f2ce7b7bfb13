using System;
using Jaldevo.Server;

namespace Jaldevo.Nvm
{
	/// <summary>
	/// The licence of the signed-in account as the server answers it. Only a granted licence with time left counts.
	/// </summary>
	public partial class License
	{
		public bool IsGranted { get; set; }
		public DateTime? ExpiryDate { get; set; }
		public TimeSpan RemainingTime { get; set; }
		public string Message { get; set; }

		public bool IsValid => IsGranted && RemainingTime > TimeSpan.Zero;

		/// <summary>Asks the server; null when it has no licence for the account.</summary>
		public static License Request(NvmServer server)
		{
			LicenseAnswer answer = (server ?? NvmServer.Shared).GetLicense();
			if (answer == null || !answer.Granted)
			{
				return null;
			}
			return new License
			{
				IsGranted = answer.Granted,
				ExpiryDate = answer.ExpiryDate,
				RemainingTime = answer.RemainingTime,
				Message = answer.Message,
			};
		}
	}
}
