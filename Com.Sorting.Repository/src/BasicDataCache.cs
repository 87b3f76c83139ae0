using System.Collections.Concurrent;

namespace Com.Sorting.Repository
{
    /// <summary>
    /// Basic data of type T cached per batch id. An entry is dropped when that batch's data is
    /// written again.
    /// </summary>
    public static class BasicDataCache<T>
    {
        private static readonly ConcurrentDictionary<string, T[]> Cache = new ConcurrentDictionary<string, T[]>();

        /// <summary>
        /// Drops what is cached for the batch. A null batch id has no entry.
        /// </summary>
        public static void Invalidate(string batchId)
        {
            if (batchId != null)
            {
                Cache.TryRemove(batchId, out _);
            }
        }
    }
}
