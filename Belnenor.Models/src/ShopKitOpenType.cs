/*
 * Two shop enums: kit open sources and click targets, each numbered from zero.
 */
namespace Belnenor.Models
{
    public enum EShopKitOpenType
    {
        CourseItem,
        Map,
        Lesson,
        LessonSuggestion,
        AppSuggestion,
        CourseSuggestion
    }

    public enum EShopClickType
    {
        Topbar,
        Banner,
        Kit
    }
}
