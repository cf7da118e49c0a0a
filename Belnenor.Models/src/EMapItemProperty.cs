/*
 * Which property of a map item is meant: lesson definition or kit.
 */
namespace Belnenor.Models
{
    public enum EMapItemProperty
    {
        LessonDefinition,
        Kit
    }
}
