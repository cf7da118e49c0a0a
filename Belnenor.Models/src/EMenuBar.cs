/*
 * Menu bar selections, with None as the zero default.
 */
namespace Belnenor.Models
{
    public enum EMenuBar
    {
        None,
        UserProfile,
        UserProjects,
        PeersProjects
    }
}
