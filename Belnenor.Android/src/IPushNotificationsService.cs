/*
 * Push notifications: set up with a Context, subscribe to a channel, unsubscribe.
 */
namespace Belnenor.Android
{
    using global::Android.Content;

    public interface IPushNotificationsService
    {
        void Init(Context context);

        void Subscribe(string channel);

        void Unsubscribe();
    }
}
