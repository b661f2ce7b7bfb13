namespace Jaldevo.Nvm.Types.Option
{
	/// <summary>The user's contact details, edited on the option window's Personal Information tab.</summary>
	public partial class PersonalOptions
	{
		public string Name { get; set; }

		public string Email { get; set; }

		public string Phone { get; set; }
	}
}
