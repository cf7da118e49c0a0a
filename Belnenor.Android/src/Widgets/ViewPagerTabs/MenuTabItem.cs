/*
 * Holds one menu tab's icon resources for its enabled and disabled states and its notification
 * count.
 */
namespace Belnenor.Android.Widgets.ViewPagerTabs
{
    public class MenuTabItem
    {
        public int ImageResource { get; set; }
        public int DisabledImageResource { get; set; }
        public int Notifications { get; set; }
        public MenuTabItem(int imageResource, int disabledImageResource, int notifications)
        {
            ImageResource = imageResource;
            DisabledImageResource = disabledImageResource;
            Notifications = notifications;
        }
    }
}
