/*
 * Seven report display choices for consumption; default value Estimated (0).
 */
namespace Jaldevo.Nvm.Report
{
  public enum ShowConsumptionType
  {
    Estimated,
    Actual,
    Difference,
    Hide,
    Ballast,
    Laden,
    Total,
  }
}
