/// <summary>
/// Forwards the notification on/off setting to the platform plugin.
/// </summary>
public class NotificationHelper
{
    public static void SetNotification(bool enable)
    {
        PluginsHelper.GetPlugin().SetNotification(enable);
    }

}
