/*
 * Holds shared static settings: two flags that default to false, and a version number.
 */
using UnityEngine;

public static class StaticSettings
{
	public static bool useAPKExpansionFiles;
	public static bool isAmazon;
    public static float bundleVersion = 104.0f;
}
