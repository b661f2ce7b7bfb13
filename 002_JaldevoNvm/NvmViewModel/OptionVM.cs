using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Jaldevo.Geo.Types;
using Jaldevo.Nvm.Types;
using Jaldevo.Nvm.Types.Option;
using Jaldevo.Server;

namespace Jaldevo.Nvm.ViewModel
{
    /// <summary>
    /// View model of the option window (created in its XAML). The window edits a copy of the
    /// user's options; OK writes the copy back into them and saves, Cancel drops it.
    /// </summary>
    public partial class OptionVM : NvmViewModelBase
    {
        private readonly UserSettings settings;
        private readonly UserSettings edited;
        private OptionDialogType? type;
        private bool? setForMaritimeWifi;

        public OptionVM() : this(UserSettings.Instance)
        {
        }

        public OptionVM(UserSettings settings)
        {
            this.settings = settings;
            var serializer = new XmlSerializer(typeof(UserSettings));
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, settings);
                stream.Position = 0;
                edited = (UserSettings)serializer.Deserialize(stream);
            }
        }

        /// <summary>The option page the window opened on; null opens the first page.</summary>
        public OptionDialogType? Type
        {
            get => type;
            private set => SetProperty(ref type, value);
        }

        /// <summary>Whether the map tiles are set up for a maritime Wi-Fi connection.</summary>
        public bool? SetForMaritimeWifi
        {
            get => setForMaritimeWifi;
            set => SetProperty(ref setForMaritimeWifi, value);
        }

        // The option groups being edited (copies until OK).
        public GeneralOptions General => edited.General;
        public PersonalOptions Personal => edited.Personal;
        public NavigationOption NavigationOption => edited.NavigationOption;
        public NetworkOption NetworkOption => edited.NetworkOption;
        public EcaOption EcaOption => edited.EcaOption;
        public MapOption MapOption => edited.MapOption;

        /// <summary>Opens on the page of type; the maritime Wi-Fi choice is read from the map data file the window edits on OK.</summary>
        public void Init(OptionDialogType? type)
        {
            Type = type;
            string path = File.Exists(Cons._F4_MapDataFile) ? Cons._F4_MapDataFile : Cons._F3_MapDataFile;
            SetForMaritimeWifi = File.Exists(path)
                && Regex.IsMatch(File.ReadAllText(path), @"<source\s[^>]*check=""True""", RegexOptions.IgnoreCase);
        }

        /// <summary>Writes the edited options into the user's options (their holders see the changes) and saves them.</summary>
        public void OnOK()
        {
            CopyInto(edited.General, settings.General);
            CopyInto(edited.Personal, settings.Personal);
            CopyInto(edited.NavigationOption, settings.NavigationOption);
            CopyInto(edited.NetworkOption, settings.NetworkOption);
            CopyInto(edited.EcaOption, settings.EcaOption);
            CopyInto(edited.MapOption, settings.MapOption);
            settings.Save();
        }

        /// <summary>Tests the connection to the server; <see cref="Gfx.NO_ERROR_FOR_CONNECTION"/> holds the result the window shows.</summary>
        public void OnTest()
        {
            try
            {
                NvmServer.Shared.GetNotices();
                Gfx.NO_ERROR_FOR_CONNECTION = nameof(Gfx.NO_ERROR_FOR_CONNECTION);
            }
            catch (System.Exception ex)
            {
                Gfx.NO_ERROR_FOR_CONNECTION = ex.Message;
            }
        }

        /// <summary>Copies the stored (serialized) properties of one option group onto another.</summary>
        private static void CopyInto<T>(T source, T target)
        {
            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0 && !p.IsDefined(typeof(XmlIgnoreAttribute), true)))
                property.SetValue(target, property.GetValue(source));
        }
    }
}
