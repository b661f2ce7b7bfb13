/*
 * Report map visibility; Hide is 0, so default-initialized values hide.
 */
namespace Jaldevo.Nvm.Report
{
  public enum ShowMapType
  {
    Hide,
    Show,
  }
}
