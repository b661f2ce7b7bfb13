using System;
using System.Collections.Generic;
using System.Linq;
using Jaldevo.Nvm.Types;
using Jaldevo.Server;

namespace Jaldevo.Nvm.Clients
{
	/// <summary>
	/// Reports the ship sends through the captain reporter link: the server files each under its voyage
	/// (collection CaptainReports, parent = voyage key, name = report kind, body = report JSON) until the
	/// program takes them into the voyage's unhandled reports.
	/// </summary>
	public partial class CaptainReportClient
	{
		public CaptainReportClient(NvmServer server)
		{
			Server = server ?? throw new ArgumentNullException(nameof(server));
		}

		public NvmServer Server { get; }

		/// <summary>
		/// Moves the reports received for the voyage into its unhandled reports, stores the voyage and then
		/// removes them from the server. Answers how many were taken.
		/// </summary>
		public int TakeReceived(Voyage voyage)
		{
			if (string.IsNullOrEmpty(voyage?.Key) || !Server.IsSignedIn)
			{
				return 0;
			}
			List<ServerDocument> docs = Server.GetDocuments(ServerCollections.CaptainReports, voyage.Key);
			var taken = new List<ServerDocument>();
			foreach (ServerDocument doc in docs)
			{
				CaptainReport report = ToReport(doc);
				if (report == null)
				{
					continue;
				}
				report.Id = CaptainReport.NextId(voyage);
				report.VoyageId = voyage.Id;
				report.ReceivedAt = report.ReceivedAt ?? doc.CreatedDate;
				report.LastReceivedAt = doc.ModifiedDate;
				voyage.UnhandledCaptainReports.Add(report);
				taken.Add(doc);
			}
			if (taken.Count > 0)
			{
				new VoyageClient(Server).Save(voyage);
				foreach (ServerDocument doc in taken)
				{
					Server.DeleteDocument(ServerCollections.CaptainReports, doc.Key);
				}
			}
			return taken.Count;
		}

		/// <summary>The report of a received document, by its kind; null for a kind the program does not take.</summary>
		static CaptainReport ToReport(ServerDocument doc)
		{
			if (!Enum.TryParse(doc.Name, true, out CaptainReportType type))
			{
				return null;
			}
			switch (type)
			{
				case CaptainReportType.Noon: return ServerJson.Deserialize<NoonReport>(doc.Body) ?? new NoonReport();
				case CaptainReportType.Arrival: return ServerJson.Deserialize<ArrivalReport>(doc.Body) ?? new ArrivalReport();
				case CaptainReportType.Departure: return ServerJson.Deserialize<DepartureReport>(doc.Body) ?? new DepartureReport();
				case CaptainReportType.Stoppage: return ServerJson.Deserialize<StoppageReport>(doc.Body) ?? new StoppageReport();
				case CaptainReportType.Resuming: return ServerJson.Deserialize<ResumingReport>(doc.Body) ?? new ResumingReport();
				default: return null;
			}
		}
	}
}
