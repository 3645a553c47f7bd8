/*
 * Exposes a static device-name property whose getter always returns one constant string.
 */
namespace AdmobForWP8
{
    public class DeviceInfo
    {
            public static string GetDeviceName
            {
                get
                {
                    return "Fake Name";
                }
            }
    }
}
