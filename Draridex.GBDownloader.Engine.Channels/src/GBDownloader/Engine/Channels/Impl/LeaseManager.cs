/*
 * Records a timestamp each time a key is registered and counts how many fall within a trailing
 * window; both methods lock on the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draridex.GBDownloader.Engine.Channels.Impl
{
    public sealed class LeaseManager<T>
    {
        private Dictionary<T, List<DateTime>> points = new Dictionary<T, List<DateTime>>();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void Register(T source)
        {
            if (!points.ContainsKey(source))
                points.Add(source, new List<DateTime>());
            points[source].Add(DateTime.Now);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public int GetCount(T source, TimeSpan period)
        {
            if (!points.ContainsKey(source))
                return 0;
            // A point counts when newer than now minus period: with 60 seconds, a point 59 seconds
            // old counts and one 61 seconds old does not; points outside the window are kept but
            // ignored.
            var filtered = points[source].Where(point => point + period > DateTime.Now);
            return filtered.Count();
        }
    }
}
