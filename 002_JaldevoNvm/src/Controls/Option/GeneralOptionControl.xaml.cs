/*
 * Code-behind for a general options panel that passes each preview key press from its text editors
 * to the editor's HandlePreviewKeyDown.
 */
using System.Windows.Input;
using DevExpress.Xpf.Editors;

namespace Jaldevo.Nvm.Controls.Option
{
    public partial class GeneralOptionControl
    {
        public GeneralOptionControl( )
        {
            InitializeComponent( );
        }

        private void TextEdit_PreviewKeyDown( object sender, KeyEventArgs e )
        {
            // Senders that are not a TextEdit are ignored.
            var textEdit = sender as TextEdit;
            textEdit?.HandlePreviewKeyDown( e );
        }
    }
}
