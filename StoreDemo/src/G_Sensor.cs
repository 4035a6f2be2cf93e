/*
 * Limits Windows display auto-rotation through a user32 call: set_0and180 combines two flags of
 * the enum and passes them to SetDisplayAutoRotationPreferences, ignoring its return value.
 */
using System.Runtime.InteropServices;


namespace StoreDemo
{
    class G_Sensor
    {
        /// <summary>
        /// Each value is a single bit, so preferences combine with bitwise OR.
        /// </summary>
        public enum ORIENTATION_PREFERENCE : uint
        {
            ORIENTATION_PREFERENCE_NONE = 0,
            ORIENTATION_PREFERENCE_LANDSCAPE = 0x1,
            ORIENTATION_PREFERENCE_PORTRAIT = 0x2,
            ORIENTATION_PREFERENCE_LANDSCAPE_FLIPPED = 0x4,
            ORIENTATION_PREFERENCE_PORTRAIT_FLIPPED = 0x8,
        };
        /// <summary>
        /// Sets the orientations the display may be auto-rotated to.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetDisplayAutoRotationPreferences")]
        public static extern bool SetDisplayAutoRotationPreferences(ORIENTATION_PREFERENCE input);

        public static void set_0and180()
        {
            // Landscape (0x1) OR landscape flipped (0x4) gives 0x5, which allows only the two
            // landscape orientations.
            ORIENTATION_PREFERENCE orientation = ORIENTATION_PREFERENCE.ORIENTATION_PREFERENCE_LANDSCAPE | ORIENTATION_PREFERENCE.ORIENTATION_PREFERENCE_LANDSCAPE_FLIPPED;
            SetDisplayAutoRotationPreferences(orientation);
        }
    }
}
