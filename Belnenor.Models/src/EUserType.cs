/*
 * User kinds; Anonymous is zero, so it is the default value.
 */
namespace Belnenor.Models
{
  public enum EUserType
  {
    Anonymous,
    Adult,
    Child,
    Administrator
  }
}
