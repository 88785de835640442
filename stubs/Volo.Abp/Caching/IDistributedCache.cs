// Stand-in for ABP's typed distributed cache: JSON over Microsoft's IDistributedCache.
using System.Text.Json;
using Microsoft.Extensions.Caching.Distributed;

namespace Volo.Abp.Caching;

public interface IDistributedCache<TCacheItem, TCacheKey>
{
    Task<TCacheItem> GetAsync(TCacheKey key);

    Task SetAsync(TCacheKey key, TCacheItem item, DistributedCacheEntryOptions options);
}

public class DistributedCache<TCacheItem, TCacheKey>(IDistributedCache cache) : IDistributedCache<TCacheItem, TCacheKey>
{
    public async Task<TCacheItem> GetAsync(TCacheKey key)
    {
        var bytes = await cache.GetAsync(CacheKey(key));
        return bytes == null ? default : JsonSerializer.Deserialize<TCacheItem>(bytes);
    }

    public Task SetAsync(TCacheKey key, TCacheItem item, DistributedCacheEntryOptions options) =>
        cache.SetAsync(CacheKey(key), JsonSerializer.SerializeToUtf8Bytes(item), options);

    /// <summary>
    /// ABP builds keys as c:{cache name},k:{key}, not type name and key.
    /// </summary>
    private static string CacheKey(TCacheKey key) => $"{typeof(TCacheItem).FullName}:{key}";
}
