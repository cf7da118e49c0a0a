/*
 * User group result codes: zero for no error, negative values for failures.
 */
namespace Belnenor.Models
{
  public enum EUserGroupError
  {
    NoError = 0,
    UnknownError = -1,
    UserGroupNotFound = -2
  }
}
