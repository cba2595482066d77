/*
 * A mutable holder for a bool that starts at false unless a value is given.
 */
using UnityEngine;

public class BoolWrapper : ValueWrapper<bool> {
    public BoolWrapper() {
        this.Value = false;
    }
    public BoolWrapper(bool value) {
        this.Value = value;
    }

    /// <summary>
    /// Each read builds a new instance, so changing one never affects another.
    /// </summary>
    public static BoolWrapper False {
        get {
            return new BoolWrapper(false);
        }
    }
    public static BoolWrapper True {
        get {
            return new BoolWrapper(true);
        }
    }
}
