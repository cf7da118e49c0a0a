/*
 * Marks a lesson step animator as either Active or Inactive.
 */
namespace Belnenor.Android.Views.Lesson
{
    public enum StepAnimatorType
    {
        Active,
        Inactive,
    }
}
