/*
 * Project kinds; UserProject is zero, CreativeProject one.
 */
namespace Belnenor.Models
{
    public enum EProjectType
    {
        UserProject,
        CreativeProject
    }
}
