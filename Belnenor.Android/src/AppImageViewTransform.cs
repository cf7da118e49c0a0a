/*
 * Lists two image view transforms, Original and Circle, to choose between.
 */
namespace Belnenor.Android
{
    public enum AppImageViewTransform
    {
        Original,
        Circle
    }
}
