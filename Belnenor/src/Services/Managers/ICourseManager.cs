/*
 * Contract for loading a course by id, or opening one with an access code, each completing with a
 * boolean result.
 */
using System.Threading.Tasks;

namespace Belnenor.Services.Managers
{
    public interface ICourseManager
    {
        Task<bool> LoadCourse(string courseId);
        Task<bool> OpenCourseWithAccessCode(string courseId, string code);
    }
}
