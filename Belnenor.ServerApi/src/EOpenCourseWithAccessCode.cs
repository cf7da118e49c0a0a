namespace Belnenor.DataApi.Common
{
    /// <summary>
    /// Result of opening a course with an access code, as carried in ResponseBasic.Error.
    /// </summary>
    public enum EOpenCourseWithAccessCode
    {
        Ok = 0
    }
}
