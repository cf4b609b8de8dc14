/// <summary>
/// Registers the two toast notification modules through the static constructor on first access to
/// either id field, each with the common category, the mission_dialog group name and
/// GroupNotification as the hosting group type.
/// </summary>
public static class Notifications
{
    public static int ToastNotification = 157659282;
    public static int ToastNotificationImage = 1610847209;

    static Notifications()
    {
        Modules.Regis(ToastNotification, typeof(global::ToastNotification), "ToastNotification", Modules.COMMON_CATEGORY, "mission_dialog", "Assets/Hearts/Assets/Mission_Dialog/Mission_Dialog_Normal/Prefabs/ToastNotification.prefab",  typeof(global::GroupNotification));
        Modules.Regis(ToastNotificationImage, typeof(global::ToastNotificationImage), "ToastNotificationImage", Modules.COMMON_CATEGORY, "mission_dialog", "Assets/Hearts/Assets/Mission_Dialog/Mission_Dialog_Normal/Prefabs/ToastNotificationImage.prefab",  typeof(global::GroupNotification));
    }
}
