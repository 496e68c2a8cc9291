/*
 * Keeps each key with a deadline and reports whether it is still postponed; expired entries are
 * purged at the start of each public call, and both public methods lock on the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draridex.GBDownloader.Engine.Channels.Impl
{
    public sealed class PostponeManager<T>
    {
        private Dictionary<T, DateTime> entries = new Dictionary<T, DateTime>();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void Add(T entity, TimeSpan period)
        {
            RemoveExpired();
            // Re-adding only extends a deadline: postponed until minute 10, then added for 3
            // minutes at minute 2 keeps minute 10, while 15 minutes moves it to minute 17.
            if (entries.ContainsKey(entity))
            {
                if (entries[entity] < DateTime.Now + period)
                {
                    entries[entity] = DateTime.Now + period;
                }
            }
            else
            {
                entries.Add(entity, DateTime.Now + period);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public bool Exists(T entity)
        {
            RemoveExpired();
            return entries.ContainsKey(entity);
        }

        private void RemoveExpired()
        {
            var expiredKeys =
                from entry in entries
                where entry.Value < DateTime.Now
                select entry.Key;

            // ToArray collects the keys first, since removing from the dictionary while the query
            // enumerates it would throw.
            foreach (var expiredKey in expiredKeys.ToArray())
            {
                entries.Remove(expiredKey);
            }
        }
    }
}
