public class NotificationHelper
{
    /// <summary>
    /// Empty body: the flag passed in has no effect.
    /// </summary>
    public static void SetNotification(bool enable)
    {
    }

}
