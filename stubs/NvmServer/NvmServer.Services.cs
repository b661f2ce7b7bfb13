// Stands in for the maker's server: update check, licence and points (always refused/unpaid), notices,
// AIS and weather (from local data files named by the settings), e-mail, feedback, crash reports and sharing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Jaldevo.Server
{
	public partial class UpdateInfo
	{
		public Version Version { get; set; }
		/// <summary>Folder with the new files, ending with a separator.</summary>
		public string UpdateFolder { get; set; }
		public string BuildInfoPath { get; set; }
	}

	/// <summary>The licence answer. The stand-in grants none.</summary>
	public partial class LicenseAnswer
	{
		public bool Granted { get; set; }
		public DateTime? ExpiryDate { get; set; }
		public TimeSpan RemainingTime { get; set; }
		public string Message { get; set; }
	}

	/// <summary>The points answer. The stand-in has no paid points.</summary>
	public partial class PointAnswer
	{
		public bool Paid { get; set; }
		public string Message { get; set; }
	}

	public partial class ServerNotice
	{
		public string Id { get; set; }
		public string Title { get; set; }
		public string Message { get; set; }
		public DateTime Date { get; set; }
	}

	public partial class AisPosition
	{
		public int Mmsi { get; set; }
		public int Imo { get; set; }
		public string Name { get; set; }
		public string CallSign { get; set; }
		/// <summary>Category of the vessel (e.g. Cargo, Tanker).</summary>
		public string VesselType { get; set; }
		public string Flag { get; set; }
		public double Lat { get; set; }
		public double Lon { get; set; }
		/// <summary>Speed over ground in knots.</summary>
		public double Speed { get; set; }
		public double Course { get; set; }
		public double Heading { get; set; }
		public double Draft { get; set; }
		public string Destination { get; set; }
		public string Status { get; set; }
		public DateTime? Eta { get; set; }
		public DateTime Time { get; set; }
	}

	public partial class WeatherPoint
	{
		public DateTime Time { get; set; }
		public double Lat { get; set; }
		public double Lon { get; set; }
		public double WindSpeed { get; set; }
	}

	public partial class ShareRecord
	{
		public string Code { get; set; }
		public string Collection { get; set; }
		public string UserId { get; set; }
		public List<string> Keys { get; set; } = new List<string>();
		/// <summary>Users who applied the code.</summary>
		public List<string> Recipients { get; set; } = new List<string>();
		public DateTime CreatedDate { get; set; }
	}

	public partial class NvmServer
	{
		#region Update

		/// <summary>
		/// Answers the build of the settings' update folder when it is newer than <paramref name="currentVersion"/>
		/// and its build info exists; otherwise null (no update).
		/// </summary>
		public UpdateInfo CheckUpdate(string applicationName, Version currentVersion)
		{
			if (string.IsNullOrWhiteSpace(Settings.UpdateFolder) || !Version.TryParse(Settings.UpdateVersion ?? string.Empty, out Version version))
			{
				return null;
			}
			string folder = ServerSettings.Resolve(DataFolder, Settings.UpdateFolder);
			folder = folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? folder : folder + Path.DirectorySeparatorChar;
			string buildInfo = Path.Combine(folder, Settings.BuildInfoFile ?? "BuildInfo.xml");
			if (!Directory.Exists(folder) || !File.Exists(buildInfo) || (currentVersion != null && version <= currentVersion))
			{
				return null;
			}
			return new UpdateInfo { Version = version, UpdateFolder = folder, BuildInfoPath = buildInfo };
		}

		#endregion

		#region Licence and points

		public LicenseAnswer GetLicense()
		{
			RequireSession();
			return new LicenseAnswer { Granted = false, RemainingTime = TimeSpan.Zero, Message = "No licence." };
		}

		/// <summary>The coin address for buying points (from the settings; null when none).</summary>
		public string GetCoinAddress()
		{
			RequireSession();
			return Settings.CoinAddress;
		}

		/// <summary>Purchases and charges are never paid here.</summary>
		public PointAnswer ChargePoints(int points)
		{
			RequireSession();
			return new PointAnswer { Paid = false, Message = "Not paid." };
		}

		#endregion

		#region Notices, AIS, weather

		public List<ServerNotice> GetNotices()
		{
			return ReadDataFile<ServerNotice>(Settings.NoticeFile);
		}

		/// <summary>Latest position of every vessel in the AIS data file.</summary>
		public List<AisPosition> GetAisPositions()
		{
			return ReadDataFile<AisPosition>(Settings.AisDataFile)
				.GroupBy(p => p.Mmsi)
				.Select(g => g.OrderByDescending(p => p.Time).First())
				.ToList();
		}

		/// <summary>Vessels whose name, MMSI, IMO or call sign contains <paramref name="text"/>.</summary>
		public List<AisPosition> SearchAisVessels(string text)
		{
			text = (text ?? string.Empty).Trim();
			return GetAisPositions().Where(p =>
				(p.Name ?? string.Empty).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0
				|| p.Mmsi.ToString().Contains(text) || p.Imo.ToString().Contains(text)
				|| (p.CallSign ?? string.Empty).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
		}

		/// <summary>Track of one vessel between two times, oldest first.</summary>
		public List<AisPosition> GetAisHistory(int mmsi, DateTime from, DateTime to)
		{
			return ReadDataFile<AisPosition>(Settings.AisDataFile)
				.Where(p => p.Mmsi == mmsi && p.Time >= from && p.Time <= to)
				.OrderBy(p => p.Time).ToList();
		}

		public List<AisPosition> GetAisPositionsInArea(double south, double west, double north, double east)
		{
			return GetAisPositions().Where(p => p.Lat >= south && p.Lat <= north && InLonRange(p.Lon, west, east)).ToList();
		}

		/// <summary>Weather points in the area; with <paramref name="time"/>, only those of the nearest time in the file.</summary>
		public List<WeatherPoint> GetWeather(double south, double west, double north, double east, DateTime? time)
		{
			var points = ReadDataFile<WeatherPoint>(Settings.WeatherDataFile)
				.Where(p => p.Lat >= south && p.Lat <= north && InLonRange(p.Lon, west, east)).ToList();
			if (time.HasValue && points.Count > 0)
			{
				DateTime nearest = points.Select(p => p.Time).OrderBy(t => Math.Abs((t - time.Value).Ticks)).First();
				points = points.Where(p => p.Time == nearest).ToList();
			}
			return points;
		}

		static bool InLonRange(double lon, double west, double east)
		{
			return west <= east ? lon >= west && lon <= east : lon >= west || lon <= east;
		}

		#endregion

		#region Mail, feedback, crash reports

		/// <summary>Files an outgoing message under outbox\ in the data folder; answers its path.</summary>
		string Post(string kind, object content)
		{
			string path = Path.Combine(DataFolder, "outbox", string.Format("{0:yyyyMMdd-HHmmss-fff}-{1}-{2}.json", DateTime.UtcNow, kind, Guid.NewGuid().ToString("N").Substring(0, 6)));
			WriteJson(path, content);
			return path;
		}

		public string SendEmail(string to, string subject, string body, string attachmentPath)
		{
			return Post("mail", new { To = to, Subject = subject, Body = body, Attachment = attachmentPath, From = Session?.Email });
		}

		public string SendFeedback(string kind, string title, string text, IEnumerable<string> attachmentPaths)
		{
			return Post("feedback", new { Kind = kind, Title = title, Text = text, Attachments = attachmentPaths?.ToList(), User = Session?.UserId });
		}

		public string SendCrashReport(string report)
		{
			return Post("crash", new { Report = report, User = Session?.UserId });
		}

		#endregion

		#region Sharing

		string ShareFile => Path.Combine(DataFolder, "shares.json");

		/// <summary>Marks the documents shared and answers a share code for them.</summary>
		public string Share(string collection, IEnumerable<string> keys)
		{
			lock (sync)
			{
				ServerSession session = RequireSession();
				var keyList = keys.ToList();
				foreach (string key in keyList)
				{
					SetShared(collection, key, true);
				}
				var shares = ReadJson<List<ShareRecord>>(ShareFile) ?? new List<ShareRecord>();
				var record = new ShareRecord
				{
					Code = Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant(),
					Collection = collection,
					UserId = session.UserId,
					Keys = keyList,
					CreatedDate = DateTime.UtcNow,
				};
				shares.Add(record);
				WriteJson(ShareFile, shares);
				return record.Code;
			}
		}

		/// <summary>Ends the sharing of the documents (every share code that names them).</summary>
		public void Unshare(string collection, IEnumerable<string> keys)
		{
			lock (sync)
			{
				RequireSession();
				var keyList = keys.ToList();
				foreach (string key in keyList)
				{
					SetShared(collection, key, false);
				}
				var shares = ReadJson<List<ShareRecord>>(ShareFile) ?? new List<ShareRecord>();
				foreach (var record in shares.Where(r => r.Collection == collection))
				{
					record.Keys.RemoveAll(keyList.Contains);
				}
				shares.RemoveAll(r => r.Keys.Count == 0);
				WriteJson(ShareFile, shares);
			}
		}

		/// <summary>Ends the share links of the codes; a document stays shared while another link names it.</summary>
		public void UnshareCodes(string collection, IEnumerable<string> codes)
		{
			lock (sync)
			{
				string user = RequireSession().UserId;
				var codeList = codes.ToList();
				var shares = ReadJson<List<ShareRecord>>(ShareFile) ?? new List<ShareRecord>();
				var ended = shares.Where(r => r.Collection == collection && r.UserId == user && codeList.Contains(r.Code)).ToList();
				shares.RemoveAll(ended.Contains);
				var linked = shares.Where(r => r.Collection == collection).SelectMany(r => r.Keys);
				foreach (string key in ended.SelectMany(r => r.Keys).Except(linked))
				{
					SetShared(collection, key, false);
				}
				WriteJson(ShareFile, shares);
			}
		}

		/// <summary>The user's share codes of a collection.</summary>
		public List<ShareRecord> GetShares(string collection)
		{
			lock (sync)
			{
				string user = RequireSession().UserId;
				return (ReadJson<List<ShareRecord>>(ShareFile) ?? new List<ShareRecord>())
					.Where(r => r.Collection == collection && r.UserId == user).ToList();
			}
		}

		/// <summary>
		/// Copies the documents shared under the code into the signed-in user's collection (not shared, top level)
		/// and records the user as a recipient; an unknown code or the user's own share copies nothing.
		/// </summary>
		public List<ServerDocument> ApplyShare(string code)
		{
			lock (sync)
			{
				string user = RequireSession().UserId;
				var shares = ReadJson<List<ShareRecord>>(ShareFile) ?? new List<ShareRecord>();
				ShareRecord record = shares.FirstOrDefault(r => string.Equals(r.Code, code?.Trim(), StringComparison.OrdinalIgnoreCase));
				var copies = new List<ServerDocument>();
				if (record == null || record.UserId == user)
				{
					return copies;
				}
				string ownerFolder = Path.Combine(DataFolder, "users", SafeName(record.UserId), SafeName(record.Collection));
				foreach (string key in record.Keys)
				{
					ServerDocument doc = ReadJson<ServerDocument>(Path.Combine(ownerFolder, SafeName(key) + ".json"));
					if (doc != null)
					{
						copies.Add(SaveDocument(record.Collection, new ServerDocument { Name = doc.Name, OwnerCode = doc.OwnerCode, CompanyCode = doc.CompanyCode, Body = doc.Body }));
					}
				}
				if (!record.Recipients.Contains(user))
				{
					record.Recipients.Add(user);
				}
				WriteJson(ShareFile, shares);
				return copies;
			}
		}

		/// <summary>Ends the share of the documents for the users (the user's own share codes that name them).</summary>
		public void RemoveShareRecipients(string collection, IEnumerable<string> keys, IEnumerable<string> userIds)
		{
			lock (sync)
			{
				string user = RequireSession().UserId;
				var keyList = keys.ToList();
				var users = userIds.ToList();
				var shares = ReadJson<List<ShareRecord>>(ShareFile) ?? new List<ShareRecord>();
				foreach (var record in shares.Where(r => r.Collection == collection && r.UserId == user && r.Keys.Any(keyList.Contains)))
				{
					record.Recipients.RemoveAll(users.Contains);
				}
				WriteJson(ShareFile, shares);
			}
		}

		void SetShared(string collection, string key, bool shared)
		{
			var doc = GetDocument(collection, key);
			if (doc != null && doc.Shared != shared)
			{
				doc.Shared = shared;
				WriteJson(DocumentFile(collection, key), doc);
			}
		}

		#endregion
	}
}
