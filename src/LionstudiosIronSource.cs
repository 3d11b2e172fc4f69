/*
 * Declares banner position and banner size enumerations with explicit integer values.
 */
using UnityEngine;

public enum IronSourceBannerPosition
{
    TOP = 1, BOTTOM = 2
};

public enum IronSourceBannerSize
{
    BANNER = 1, LARGE_BANNER = 2, RECTANGLE_BANNER = 3, [System.Obsolete] TABLET_BANNER = 4, SMART_BANNER = 5
};
