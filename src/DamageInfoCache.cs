/*
 * Keeps one shared static map from integer id to DamageInfo: callers fill it with AddInfo, read
 * with GetInfo (null when absent) and empty it with Clear.
 */
using System; 
using System.Collections.Specialized;
using InternalEntities;


public static class DamageInfoCache
{
    private static ListDictionary damageInfoCache = new ListDictionary();

    public static void Clear()
    {
        damageInfoCache.Clear();
    }
    public static void AddInfo(int oid, DamageInfo damageInfo)
    {
        // ListDictionary.Add throws ArgumentException on a duplicate oid.
        damageInfoCache.Add(oid, damageInfo);
    }
    public static DamageInfo GetInfo(int oid)
    {
        if (damageInfoCache.Contains(oid))
        {
            return (DamageInfo)damageInfoCache[oid];
        }
        else
            return null;
    }
}
