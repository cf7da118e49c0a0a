/*
 * Color modes; Default is zero, so it is the uninitialized value.
 */
namespace Belnenor.Models
{
  public enum EColorMode
  {
    Default,
    Black
  }
}
