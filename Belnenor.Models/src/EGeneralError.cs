/*
 * General result code: zero means success, negative one an unknown error.
 */
namespace Belnenor.Models
{
  public enum EGeneralError
  {
    UnknownError = -1,
    Success = 0
  }
}
