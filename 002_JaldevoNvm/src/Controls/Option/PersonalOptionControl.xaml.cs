/*
 * Code-behind for an options panel whose only logic passes key presses from DevExpress TextEdit
 * editors to a shared NvmUtil helper.
 */
using DevExpress.Xpf.Editors;
using System.Windows.Input;

namespace Jaldevo.Nvm.Controls.Option
{
    /// <summary>
    /// PersonalOptionControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PersonalOptionControl
    {
        public PersonalOptionControl()
        {
            InitializeComponent();
        }

        private void TextEdit_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key presses from any sender that is not a TextEdit are ignored and left unhandled.
            if (sender is TextEdit textEdit)
                NvmUtil.TextEdit_PreviewKeyDownEnterOnly(textEdit, e);
        }
    }
}
