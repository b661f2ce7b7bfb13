using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Jaldevo.Nvm
{
	/// <summary>Web pages of the maker's site that the program opens.</summary>
	public enum WebPages
	{
		Home,
		SignUp,
		Purchase,
		Contact,
		EcaList,
	}

	/// <summary>Addresses of the maker's site.</summary>
	public partial class DataCenterConfig
	{
		public Uri BaseUri { get; set; } = new Uri("https://www.nvm.example/");

		public Uri SignUpUri => new Uri(BaseUri, "signup");
		public Uri PurchaseUri => new Uri(BaseUri, "purchase");
		public Uri ContactUri => new Uri(BaseUri, "contact");
		public Uri EcaListUri => new Uri(BaseUri, "eca");

		public Uri GetUri(WebPages page)
		{
			switch (page)
			{
				case WebPages.SignUp: return SignUpUri;
				case WebPages.Purchase: return PurchaseUri;
				case WebPages.Contact: return ContactUri;
				case WebPages.EcaList: return EcaListUri;
				default: return BaseUri;
			}
		}
	}

	public static partial class DataCenter
	{
		public static DataCenterConfig Config { get; } = new DataCenterConfig();
	}

	/// <summary>Opens the maker's web pages in the browser.</summary>
	public static partial class WebPageService
	{
		/// <summary>
		/// Opens the page; <paramref name="args"/> are added as path segments. Answers a line for the log.
		/// </summary>
		public static Task<string> OpenAsync(WebPages page, params string[] args)
		{
			string url = DataCenter.Config.GetUri(page).AbsoluteUri;
			if (args != null && args.Length > 0)
			{
				url = url.TrimEnd('/') + "/" + string.Join("/", Array.ConvertAll(args, Uri.EscapeDataString));
			}
			return Task.Run(() =>
			{
				try
				{
					Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
					return "Opened " + url;
				}
				catch (Exception ex)
				{
					return "Failed to open " + url + ": " + ex.Message;
				}
			});
		}
	}

	public static partial class UrlProvider
	{
		public static string GetEcaListUrl()
		{
			return DataCenter.Config.EcaListUri.AbsoluteUri;
		}
	}

	public static partial class Net
	{
		/// <summary>ECA list page for the user (user and company passed as query).</summary>
		public static string GetJaldeVoEcaListUri(Principal.Principal principal)
		{
			string url = DataCenter.Config.EcaListUri.AbsoluteUri;
			if (principal == null || string.IsNullOrEmpty(principal.UserId))
			{
				return url;
			}
			return url + "?user=" + Uri.EscapeDataString(principal.UserId) + "&company=" + Uri.EscapeDataString(principal.CompanyCode ?? string.Empty);
		}
	}

	public static partial class PurchaseHelper
	{
		public static async void OpenPurchasePage()
		{
			Trace.WriteLine(await WebPageService.OpenAsync(WebPages.Purchase));
		}
	}

	public static partial class LicenseCommand
	{
		public static void ShowPurchasePage()
		{
			PurchaseHelper.OpenPurchasePage();
		}
	}
}
