/*
 * Contract for dispatching a deep link, marking it consumed, and retrieving typed consumers.
 */
namespace Belnenor.Services.General.DeepLinking
{
    public interface IDeepLinkService
    {
        void Handle(string deepLink);
        void SetConsumed();
        T GetConsumer<T>() where T : IDeepLinkConsumer;
    }
}
