using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ExcelDataReader;
using Jaldevo.Nvm.Types;

namespace Jaldevo.Nvm.ViewModel.Vessel
{
    public partial class ImportVesselVM
    {
        /// <summary>
        /// Imports the vessels of Excel files (.xlsx/.xlsm) into the selected folder: on every sheet the
        /// first row names the vessel fields (VesselName or Name, Type, Dwt, Built, Flag...), each row
        /// below is a vessel. A file that cannot be read is copied to FailedFolderPath.
        /// </summary>
        public async Task ImportFromFilePaths(IEnumerable<string> filePaths)
        {
            ResetCounts();
            IsImporting = true;
            try
            {
                var vessels = new List<VesselData>();
                foreach (string path in filePaths)
                {
                    if (CancellationToken.IsCancellationRequested)
                        return;
                    try
                    {
                        vessels.AddRange(await Task.Run(() => ReadExcelVessels(path)));
                    }
                    catch (Exception ex) when (ex is IOException || ex is InvalidDataException || ex is ExcelDataReader.Exceptions.ExcelReaderException)
                    {
                        FailedCount++;
                        ResultMessage.Add(path + ": " + ex.Message);
                        CopyToFailedFolder(path);
                    }
                }
                await ImportVessels(vessels, SelectedFolder?.Key, new VesselStore());
            }
            finally
            {
                IsImporting = false;
            }
        }

        /// <summary>Fields that hold the vessel's name.</summary>
        private static readonly string[] NameColumns = { nameof(VesselData.VesselName), nameof(VesselData.Name), nameof(VesselData.name), nameof(VesselData.Mv) };

        /// <summary>The vessels of the rows of every sheet; rows without a vessel name are left out.</summary>
        private List<VesselData> ReadExcelVessels(string path)
        {
            var vessels = new List<VesselData>();
            using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateOpenXmlReader(stream))
            {
                do
                {
                    if (!reader.Read())
                        continue;
                    PropertyInfo[] columns = Enumerable.Range(0, reader.FieldCount).Select(i => FindColumn(reader.GetValue(i))).ToArray();
                    if (!columns.Any(c => c != null && NameColumns.Contains(c.Name)))
                        throw new InvalidDataException(reader.Name + ": no vessel name column.");
                    int row = 1;
                    while (reader.Read())
                    {
                        row++;
                        var vessel = new VesselData();
                        try
                        {
                            for (int i = 0; i < columns.Length && i < reader.FieldCount; i++)
                            {
                                object value = reader.GetValue(i);
                                if (columns[i] != null && value != null && !(value is string s && s.Trim().Length == 0))
                                    columns[i].SetValue(vessel, ToPropertyValue(value, columns[i].PropertyType));
                            }
                        }
                        catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException)
                        {
                            FailedCount++;
                            ResultMessage.Add(Path.GetFileName(path) + " " + reader.Name + " #" + row + ": " + ex.Message);
                            continue;
                        }
                        if (!string.IsNullOrWhiteSpace(vessel.VesselName))
                            vessels.Add(vessel);
                    }
                }
                while (reader.NextResult());
            }
            return vessels;
        }

        /// <summary>The writable vessel field a header names (letters and digits compared, any case); the vessel's Id is never read.</summary>
        private static PropertyInfo FindColumn(object header)
        {
            string key = Normalize(Convert.ToString(header, CultureInfo.InvariantCulture));
            if (key.Length == 0 || key == "id" || key == "vesselid")
                return null;
            return typeof(VesselData).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(p => p.CanWrite && p.GetIndexParameters().Length == 0 && Normalize(p.Name) == key && IsCellType(p.PropertyType));
        }

        private static string Normalize(string text)
        {
            return new string((text ?? string.Empty).Where(char.IsLetterOrDigit).Select(char.ToLowerInvariant).ToArray());
        }

        private static bool IsCellType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type == typeof(string) || type.IsEnum || type.IsPrimitive || type == typeof(DateTime) || type == typeof(decimal);
        }

        private static object ToPropertyValue(object value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string))
                return Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            if (type.IsEnum)
                return value is string text ? Enum.Parse(type, text.Trim(), true) : Enum.ToObject(type, Convert.ToInt32(value, CultureInfo.InvariantCulture));
            if (value is string number)
                value = number.Trim();
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
