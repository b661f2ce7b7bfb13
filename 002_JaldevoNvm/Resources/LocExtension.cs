using System;
using System.Windows.Markup;

namespace Jaldevo.Nvm.Resources
{
	/// <summary>{Nvm:Loc Key}: the application resource text of Key (Key itself when there is none).</summary>
	[MarkupExtensionReturnType(typeof(string))]
	public partial class LocExtension : MarkupExtension
	{
		public LocExtension()
		{
		}

		public LocExtension(string key)
		{
			Key = key;
		}

		[ConstructorArgument("key")]
		public string Key { get; set; }

		public override object ProvideValue(IServiceProvider serviceProvider) => Key.GetString();
	}
}
