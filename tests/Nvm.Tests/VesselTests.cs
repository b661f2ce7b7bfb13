using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Jaldevo.Nvm.Clients;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.ViewModel.Vessel;
using Jaldevo.Server;
using Newtonsoft.Json;
using Xunit;

namespace Nvm.Tests
{
    /// <summary>
    /// The vessel list's jobs on their data side: search and paging, move and delete, export then import of
    /// vessel files, Excel import with its duplicate rules, and sharing.
    /// </summary>
    public class VesselTests : IDisposable
    {
        private readonly string dataFolder = Path.Combine(Path.GetTempPath(), "nvm-vessel-" + Guid.NewGuid().ToString("N"));

        public VesselTests()
        {
            Directory.CreateDirectory(dataFolder);
            var settings = new ServerSettings { Account = new ServerAccount { UserId = "captain", Password = "s3cret", UserName = "Captain" } };
            File.WriteAllText(Path.Combine(dataFolder, ServerSettings.FileName), JsonConvert.SerializeObject(settings));
            NvmServer.Shared = new NvmServer(dataFolder);
            Assert.True(NvmServer.Shared.SignIn("captain", "s3cret").Succeeded);
        }

        public void Dispose()
        {
            NvmServer.Shared.SignOut();
            Directory.Delete(dataFolder, true);
        }

        private static VesselData NewVessel(string name, double dwt, int built)
        {
            var vessel = new VesselData { VesselName = name, Type = "Bulk", Dwt = dwt, Built = built, Flag = "PA", EquipmentDesc = "4:30:1:Crane:" };
            vessel.Speed(SpeedType.Eco).Ballast = 12.5;
            vessel.GetBunkerConsumption(SpeedType.Eco).MainFirst.Laden = 28.4;
            return vessel;
        }

        /// <summary>The vessels of the list's folder, by name.</summary>
        private static System.Collections.Generic.List<VesselData> Stored(VesselListVM list)
        {
            list.Search(isRefresh: true);
            return list.Vessels.Select(item => list.GetSelectedItem(item.Id)).OrderBy(v => v.VesselName).ToList();
        }

        private static string Body(VesselData vessel)
        {
            var copy = vessel.ToData();
            copy.Id = 0;
            copy.UpdatedDate = null;
            return ServerJson.Serialize(copy);
        }

        [Fact]
        public void VesselList_FiltersPagesMovesAndDeletes()
        {
            var list = VesselListVM.Create();
            list.Search();
            for (int i = 1; i <= 3; i++)
                list.AddVessel(NewVessel("Ocean " + i, 50000 * i, 2000 + i));
            list.AddVessel(NewVessel("River", 3000, 1990));

            list.MinDwt = 60000;
            Assert.Equal(new[] { "Ocean 2", "Ocean 3" }, list.Vessels.Select(v => v.Name));
            list.ResetSearch();
            list.UpdateFetchCount(3);
            list.UpdatePageInfo(2);
            Assert.Equal(4, list.TotalCount);
            bool told = false;
            list.PropertyChanged += (s, e) => told |= e.PropertyName == nameof(VesselListVM.PageNumber);
            list.UpdatePageInfo(5);
            Assert.Equal(2, list.PageNumber);
            Assert.True(told);
            int riverId = list.Vessels.Single(v => v.Name == "River").Id;
            list.InitPageInfo();

            string key = NvmServer.Shared.InsertFolder(ServerCollections.Vessels, "Fleet", null).Key;
            list.Search(isRefresh: true);
            list.SelectedFolder = list.RootFolder.FindFolder(key);
            list.MoveVessel(new[] { riverId });
            Assert.Equal("River", list.Vessels.Single().Name);

            var results = list.DeleteMulti(new[] { riverId, 999 }).ToList();
            Assert.True(results[0].Item2.IsSuccess);
            Assert.False(results[1].Item2.IsSuccess);
            Assert.Empty(list.Vessels);
        }

        [Fact]
        public async Task ExportThenImport_GivesBackTheSameVessels()
        {
            var list = VesselListVM.Create();
            list.Search();
            list.AddVessel(NewVessel("Pacific Star", 82000, 2012));
            list.AddVessel(NewVessel("Atlantic", 58000, 2015));
            var before = Stored(list);

            string exportFolder = Path.Combine(dataFolder, "export");
            var export = new ExportVesselVM { ExportFolderPath = exportFolder };
            await export.ExportVesselsFromIds(before.Select(v => v.Id), "Export");
            Assert.Equal(2, export.ExportedVesselCount);
            list.DeleteMulti(before.Select(v => v.Id));

            var import = new ImportVesselVM { SelectedFolder = list.RootFolder };
            await import.ImportVessel(import.ConvertFolderPathToImportDirectory(exportFolder));
            Assert.Equal(2, import.NewCount);
            var after = Stored(list);
            Assert.Equal(before.Select(Body), after.Select(Body));
            Assert.Equal(12.5, after[0].Speed(SpeedType.Eco).Ballast);
            Assert.Equal(28.4, after[0].GetBunkerConsumption(SpeedType.Eco).MainFirst.Laden);
            Assert.Null(after[0].GetBunkerConsumption(SpeedType.Eco).MainFirst.Ballast);

            // Importing or exporting again meets the duplicates: the dialog's Skip button answers Override.
            import.VesselDuplicated += (s, e) => import.DuplicationHandlingType = DuplicationHandlingType.Override;
            await import.ImportVessel(import.ConvertFolderPathToImportDirectory(exportFolder));
            Assert.Equal(0, import.NewCount + import.ReplacedCount);
            export.VesselDuplicated += (s, e) => export.CurrentDecision = DuplicationHandlingType.Override;
            await export.ExportVesselsFromIds(after.Select(v => v.Id), "Export");
            Assert.Equal(2, export.SkippedVesselCount);
        }

        [Fact]
        public async Task ExcelImport_ReadsRows_HandlesDuplicatesCommonRowsAndBadFiles()
        {
            var list = VesselListVM.Create();
            list.Search();
            list.AddVessel(NewVessel("Pacific Star", 1, 1999));

            string book = Path.Combine(dataFolder, "vessels.xlsx");
            WriteWorkbook(book, new[] { "Vessel Name", "Dwt", "Built", "Flag", "Notes" },
                new object[] { "Pacific Star", 82000, 2012, "KR", "x" },
                new object[] { "Busan Bay", 35000, 2018, "PA", "y" },
                new object[] { "Busan Bay", 36000, 2019, "PA", "z" });
            string bad = Path.Combine(dataFolder, "broken.xlsm");
            File.WriteAllText(bad, "not a workbook");

            var import = new ImportVesselVM { SelectedFolder = list.RootFolder, FailedFolderPath = Path.Combine(dataFolder, "failed") };
            var handling = DuplicationHandlingType.Replace;
            import.VesselDuplicated += (s, e) => import.DuplicationHandlingType = handling;
            await import.ImportFromFilePaths(new[] { book, bad });

            Assert.Equal(1, import.DuplicatedVesselsCount);
            Assert.Equal(1, import.CommonRowsCount);
            Assert.Equal(1, import.ReplacedCount);
            Assert.Equal(1, import.NewCount);
            Assert.Equal(1, import.FailedCount);
            Assert.True(File.Exists(Path.Combine(dataFolder, "failed", Path.GetFileName(dataFolder), "broken.xlsm")));
            var stored = Stored(list);
            Assert.Equal(new[] { "Busan Bay", "Pacific Star" }, stored.Select(v => v.VesselName));
            Assert.Equal(35000, stored[0].Dwt);
            Assert.Equal(2012, stored[1].Built);
            Assert.Equal("KR", stored[1].Flag);

            // Rename: one entry per imported vessel; the repeated row is still left out after its first is renamed.
            handling = DuplicationHandlingType.Rename;
            await import.ImportFromFilePaths(new[] { book });
            Assert.Equal(new[] { "Pacific Star (2)", "Busan Bay (2)" }, import.ResultMessage);
        }

        [Fact]
        public void Share_GetsLinks_UnshareEndsTheCheckedOneOnly_UnshareAllEndsThem()
        {
            var list = VesselListVM.Create();
            list.Search();
            list.AddVessel(NewVessel("Pacific Star", 82000, 2012));

            var share = new VesselShareManagerVM();
            string code = share.GetToken();
            string other = share.GetToken();
            Assert.False(string.IsNullOrEmpty(code));
            share.RefreshShareItems();
            share.ShareItems.Single(item => item.Code == code).IsChecked = true;
            share.Unshare();
            Assert.Equal(other, share.ShareItems.Single().Code);
            Assert.True(NvmServer.Shared.GetDocuments(ServerCollections.Vessels).Single().Shared);

            share.UnshareAll();
            Assert.Empty(share.ShareItems);
            Assert.False(NvmServer.Shared.GetDocuments(ServerCollections.Vessels).Single().Shared);
        }

        /// <summary>A one-sheet .xlsx with inline strings: the header row, then the rows.</summary>
        private static void WriteWorkbook(string path, string[] header, params object[][] rows)
        {
            string Cell(object value, int column, int row)
            {
                string reference = (char)('A' + column) + row.ToString();
                return value is string text
                    ? $"<c r=\"{reference}\" t=\"inlineStr\"><is><t>{text}</t></is></c>"
                    : $"<c r=\"{reference}\"><v>{value}</v></c>";
            }
            var sheetRows = new[] { header.Cast<object>().ToArray() }.Concat(rows)
                .Select((cells, r) => $"<row r=\"{r + 1}\">" + string.Concat(cells.Select((c, i) => Cell(c, i, r + 1))) + "</row>");
            const string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            const string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            var parts = new (string Name, string Xml)[]
            {
                ("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>"),
                ("_rels/.rels", $"<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"{rel}/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>"),
                ("xl/workbook.xml", $"<workbook xmlns=\"{main}\" xmlns:r=\"{rel}\"><sheets><sheet name=\"Vessels\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>"),
                ("xl/_rels/workbook.xml.rels", $"<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"{rel}/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>"),
                ("xl/worksheets/sheet1.xml", $"<worksheet xmlns=\"{main}\"><sheetData>{string.Concat(sheetRows)}</sheetData></worksheet>"),
            };
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                foreach (var part in parts)
                {
                    using (var writer = new StreamWriter(zip.CreateEntry(part.Name).Open()))
                        writer.Write(part.Xml);
                }
            }
        }
    }
}
