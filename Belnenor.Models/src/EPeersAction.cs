/*
 * Actions on peers: replace, add or select, numbered from zero.
 */
namespace Belnenor.Models
{
    public enum EPeersAction
    {
        Replace,
        Add,
        Select
    }
}
