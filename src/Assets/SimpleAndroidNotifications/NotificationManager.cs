namespace Assets.SimpleAndroidNotifications {
    using UnityEngine;

    /// <summary>
    /// Notification icon IDs.
    /// </summary>
    public enum NotificationIcon {

        Bell,
        Biohazard,
        Clock,
        Cloud,
        Coin,
        Crown,
        Diamond,
        Dollar,
        Event,
        Gear,
        Heart,
        Message,
        Power,
        Return,
        Save,
        Search,
        Skull,
        Star,
        Sync,
        Wrench,

    }

    /// <summary>
    /// Notification execute mode.
    /// </summary>
    public enum NotificationExecuteMode {

        Inexact = 0,
        Exact = 1,
        ExactAndAllowWhileIdle = 2

    }

}
