/*
 * Change-detecting setters: each one compares the stored value with the new one, writes only when
 * they differ, and returns whether a write happened, so callers can act only on real changes.
 */
using Color = UnityEngine.Color;

namespace UiParticles {
    internal static class SetPropertyUtility {
        public static bool SetColor(ref Color currentValue, Color newValue) {
            // Channels are compared exactly, so even the smallest float difference in one channel
            // counts as a change.
            if (currentValue.r == newValue.r && currentValue.g == newValue.g && currentValue.b == newValue.b && currentValue.a == newValue.a) {
                return false;
            }

            currentValue = newValue;
            return true;
        }

        public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct {
            if (currentValue.Equals(newValue)) {
                return false;
            }

            currentValue = newValue;
            return true;
        }

        public static bool SetClass<T>(ref T currentValue, T newValue) where T : class {
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue))) {
                return false;
            }

            currentValue = newValue;
            return true;
        }
    }
}
