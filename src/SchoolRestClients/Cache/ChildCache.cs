/*
 * Holds Child objects in the process-wide default MemoryCache, shared by every ChildCache
 * instance, each entry expiring a fixed time after it is set.
 */
using System;
using System.Runtime.Caching;
using SchoolRestClients.Models;

namespace SchoolRestClients.Cache;

public class ChildCache
{
    public void Set(string Key, object obj)
    {
        // The expiry is absolute: with 60 seconds, an entry set at second 0 is gone at second 60
        // however often it is read.
        var policy = new CacheItemPolicy
        {
            Priority = CacheItemPriority.Default,
            AbsoluteExpiration = DateTimeOffset.Now.AddSeconds(Consts.ChildCacheIntervalSeconds)
        };
        _cache.Set(Key, obj, policy);
    }

    public Child Get(string Key)
    {
        // The `as` cast gives null for a missing, expired or non-Child entry.
        return _cache.Get(Key) as Child;
    }

    private readonly ObjectCache _cache = MemoryCache.Default;
}
