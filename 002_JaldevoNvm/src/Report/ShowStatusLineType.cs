/*
 * Status-line display choices; default Hide (0), Show is 1.
 */
namespace Jaldevo.Nvm.Report
{
  public enum ShowStatusLineType
  {
    Hide,
    Show,
    ALL,
    Big,
    RotationSerial,
  }
}
