/*
 * Reasons the main window closes; default value SignOut (0).
 */
namespace Jaldevo.Nvm.Windows
{
  public enum MainCloseReason
  {
    SignOut,
    TrayQuit,
    Exit,
    LogOut,
    CloseMainWindow,
  }
}
