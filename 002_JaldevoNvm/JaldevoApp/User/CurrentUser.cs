using System;
using Jaldevo.Nvm.Types.Option;

namespace Jaldevo.App.User
{
	/// <summary>The company of the signed-in user.</summary>
	public partial class UserCompany
	{
		public string Code { get; set; }

		public string Name { get; set; }
	}

	/// <summary>
	/// The signed-in user of this program run (<see cref="Shared"/>): who it is, the company and the personal
	/// options. The sign-in fills it (<see cref="SignIn"/>) and the sign-out clears it.
	/// </summary>
	public partial class CurrentUser
	{
		public static CurrentUser Shared { get; } = new CurrentUser();

		/// <summary>Raised after <see cref="SignIn"/> and <see cref="SignOut"/>.</summary>
		public event EventHandler LoginChanged;

		public string UserId { get; private set; }

		public string UserCode { get; private set; }

		public string UserName { get; private set; }

		public UserCompany Company { get; private set; } = new UserCompany();

		/// <summary>The user's personal options (defaults for new voyages, units...).</summary>
		public PersonalOptions Pers { get; set; } = new PersonalOptions();

		public DateTime? SignedInAt { get; private set; }

		public bool IsLogin()
		{
			return SignedInAt.HasValue;
		}

		public void SignIn(string userId, string userCode, string userName, string companyCode, string companyName, PersonalOptions personalOptions = null)
		{
			if (string.IsNullOrEmpty(userId))
				throw new ArgumentException("A user id is required.", nameof(userId));
			UserId = userId;
			UserCode = userCode ?? userId;
			UserName = userName;
			Company = new UserCompany { Code = companyCode, Name = companyName };
			if (personalOptions != null)
				Pers = personalOptions;
			SignedInAt = DateTime.UtcNow;
			LoginChanged?.Invoke(this, EventArgs.Empty);
		}

		public void SignOut()
		{
			UserId = null;
			UserCode = null;
			UserName = null;
			Company = new UserCompany();
			Pers = new PersonalOptions();
			SignedInAt = null;
			LoginChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
