/*
 * Login result codes: zero for no error, each failure a distinct negative value.
 */
namespace Belnenor.Models
{
  public enum ELoginError
  {
    NoError = 0,
    UnknownError = -1,
    InvalidData = -2,
    EmailAlreadyExists = -3,
    EmailPasswordDontMatch = -4,
    UserAlreadyExists = -5
  }
}
