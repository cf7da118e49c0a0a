/*
 * Step activity kinds: Tip is zero, TextTip one.
 */
namespace Belnenor.Models
{
  public enum EStepActivityType
  {
    Tip = 0,
    TextTip
  }
}
