/*
 * Client platforms numbered from 1, so zero matches no named value.
 */
namespace Belnenor.Models
{
  public enum EClientType
  {
    iOS = 1,
    Android = 2,
    Regular = 3
  }
}
