using MoreMountains.NiceVibrations;

public class VibrationCtrl : ObjectSingleton<VibrationCtrl>
{
    /// <summary>
    /// Sends the haptic to the device only while the Vibration option is on.
    /// </summary>
    public void Haptic(HapticTypes type)
    {
        if (!DataManager.Instance.GameOptionData.Vibration)
            return;

        MMVibrationManager.Haptic(type);
    }
}
