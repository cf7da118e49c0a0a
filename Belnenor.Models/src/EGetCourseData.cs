/*
 * Result codes for getting course data: zero for no error, negative one unknown.
 */
namespace Belnenor.Models
{
    public enum EGetCourseData
    {
        NoError = 0,
        UnknownError = -1
    }
}
