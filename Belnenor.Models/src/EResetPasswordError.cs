/*
 * Password reset results: zero for no error, negative one and two for failures.
 */
namespace Belnenor.Models
{
  public enum EResetPasswordError
  {
    NoError = 0,
    UnknownError = -1,
    EmailNotFound = -2
  }
}
