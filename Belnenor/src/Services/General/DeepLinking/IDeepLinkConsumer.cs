/*
 * Contract for an object that attempts a deep link and returns whether it handled it.
 */
namespace Belnenor.Services.General.DeepLinking
{
    public interface IDeepLinkConsumer
    {
        bool Handle(string deepLink);
    }
}
