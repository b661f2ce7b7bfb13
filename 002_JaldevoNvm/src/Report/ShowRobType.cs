/*
 * Mirrors ShowConsumptionType's seven members in order, so equal names share values.
 */
namespace Jaldevo.Nvm.Report
{
  public enum ShowRobType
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
