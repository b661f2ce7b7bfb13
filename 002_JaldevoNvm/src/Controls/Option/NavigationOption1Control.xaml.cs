/*
 * Code-behind for an options panel that fills its map move combo box with every MapMoveType value.
 */
namespace Jaldevo.Nvm.Controls.Option
{
    /// <summary>
    /// NavigationOption1Control.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class NavigationOption1Control
    {
        public NavigationOption1Control()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates cbMapMoveType from the markup.
            cbMapMoveType.ItemsSource = System.Enum.GetValues(typeof(Jaldevo.Nvm.Types.MapMoveType));
        }
    }
}
