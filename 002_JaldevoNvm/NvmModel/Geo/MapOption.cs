using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Jaldevo.App.Data;

namespace Jaldevo.Geo.Types
{
    /// <summary>Base map skins.</summary>
    public enum MapSkin
    {
        MC,
        MOFS,
        OC
    }

    /// <summary>Colour scheme of the map drawing.</summary>
    public enum MapSkinType
    {
        Default,
        Black
    }

    /// <summary>Whether one kind of sea area is shown on the map.</summary>
    public partial class MapAreaSetting
    {
        public bool IsVisible { get; set; } = true;
    }

    /// <summary>Load-line (INL/IWL) areas: which boundary kind is shown (see InlBndr).</summary>
    public partial class InlAreaSetting : MapAreaSetting
    {
        public int BndrType { get; set; }
    }

    /// <summary>What the map shows. A change is announced by PropertyChanging (which may cancel it) and then PropertyChanged.</summary>
    public partial class MapOption : INotifyPropertyChanged
    {
        private MapSkin mapSkin = MapSkin.MC;
        private MapSkinType skinType;
        private bool showTyphoonTrack = true;
        private bool showSeaIce;
        private bool showOceanDepth;
        private bool showGraticule = true;
        private bool showBorderedCountries = true;
        private bool showSeaName = true;
        private MapAreaSetting piracySetting = new MapAreaSetting();
        private InlAreaSetting inlSetting = new InlAreaSetting();
        private MapAreaSetting hraSetting = new MapAreaSetting();
        private MapAreaSetting erzSetting = new MapAreaSetting();
        private MapAreaSetting woaSetting = new MapAreaSetting();
        private MapAreaSetting ecaSetting = new MapAreaSetting();
        private MapAreaSetting localEcaSetting = new MapAreaSetting();
        private MapAreaSetting chinaLocalEcaSetting = new MapAreaSetting();
        private MapAreaSetting jwlSetting = new MapAreaSetting();
        private MapAreaSetting polarCodeSetting = new MapAreaSetting();
        private MapAreaSetting typhoonSetting = new MapAreaSetting();
        private Color targetLineColor = Color.Red;
        private Color targetIconBorderColor = Color.White;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<ObservablePropertyChangingEventArgs> PropertyChanging;

        public MapSkin MapSkin { get => mapSkin; set => Set(ref mapSkin, value); }
        public MapSkinType SkinType { get => skinType; set => Set(ref skinType, value); }
        public bool ShowTyphoonTrack { get => showTyphoonTrack; set => Set(ref showTyphoonTrack, value); }
        public bool ShowSeaIce { get => showSeaIce; set => Set(ref showSeaIce, value); }
        public bool ShowOceanDepth { get => showOceanDepth; set => Set(ref showOceanDepth, value); }
        public bool ShowGraticule { get => showGraticule; set => Set(ref showGraticule, value); }
        public bool ShowBorderedCountries { get => showBorderedCountries; set => Set(ref showBorderedCountries, value); }
        public bool ShowSeaName { get => showSeaName; set => Set(ref showSeaName, value); }
        public MapAreaSetting PiracySetting { get => piracySetting; set => Set(ref piracySetting, value); }
        public InlAreaSetting InlSetting { get => inlSetting; set => Set(ref inlSetting, value); }
        public MapAreaSetting HraSetting { get => hraSetting; set => Set(ref hraSetting, value); }
        public MapAreaSetting ErzSetting { get => erzSetting; set => Set(ref erzSetting, value); }
        public MapAreaSetting WoaSetting { get => woaSetting; set => Set(ref woaSetting, value); }
        public MapAreaSetting EcaSetting { get => ecaSetting; set => Set(ref ecaSetting, value); }
        public MapAreaSetting LocalEcaSetting { get => localEcaSetting; set => Set(ref localEcaSetting, value); }
        public MapAreaSetting ChinaLocalEcaSetting { get => chinaLocalEcaSetting; set => Set(ref chinaLocalEcaSetting, value); }
        public MapAreaSetting JwlSetting { get => jwlSetting; set => Set(ref jwlSetting, value); }
        public MapAreaSetting PolarCodeSetting { get => polarCodeSetting; set => Set(ref polarCodeSetting, value); }
        public MapAreaSetting TyphoonSetting { get => typhoonSetting; set => Set(ref typhoonSetting, value); }

        [XmlIgnore]
        public Color TargetLineColor { get => targetLineColor; set => Set(ref targetLineColor, value); }

        [XmlIgnore]
        public Color TargetIconBorderColor { get => targetIconBorderColor; set => Set(ref targetIconBorderColor, value); }

        /// <summary>TargetLineColor as ARGB, for the settings file.</summary>
        public int TargetLineArgb { get => TargetLineColor.ToArgb(); set => TargetLineColor = Color.FromArgb(value); }

        /// <summary>TargetIconBorderColor as ARGB, for the settings file.</summary>
        public int TargetIconBorderArgb { get => TargetIconBorderColor.ToArgb(); set => TargetIconBorderColor = Color.FromArgb(value); }

        /// <summary>
        /// Raises PropertyChanging (with ObservablePropertyChangingEventArgs) and stores the value
        /// unless a handler set IsCancel; returns whether it was stored.
        /// </summary>
        protected bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value))
                return false;

            var changing = new ObservablePropertyChangingEventArgs(propertyName, field, value);
            PropertyChanging?.Invoke(this, changing);
            if (changing.IsCancel)
                return false;

            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}

namespace Jaldevo.App.Data
{
    /// <summary>Sent before a property changes; a handler sets IsCancel to keep the old value.</summary>
    public partial class ObservablePropertyChangingEventArgs : System.ComponentModel.PropertyChangingEventArgs
    {
        public ObservablePropertyChangingEventArgs(string propertyName, object oldValue = null, object newValue = null) : base(propertyName)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }

        public object NewValue { get; }

        public bool IsCancel { get; set; }
    }
}
