// Stand-in for the mobile native plugin's number helper: round rounds to that many decimals.
using System;

public static class MobileNativePlugin
{
    public static float round(float value, int digits) => (float)Math.Round(value, digits);
}
