/*
 * Sorts a sequence so that elements follow the order of their keys in a model list, and keys that
 * are absent from the model sort after all the listed ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draridex.Commons.Extensions
{
    /// <summary>
    /// Extensions for IEnumerable interfaces.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Orders a collection by a model.
        /// </summary>
        public static IEnumerable<TSource> OrderBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> selector, IEnumerable<TKey> model)
        {
            var lModel = model.ToList();
            var ordered = source.OrderBy(element => GetOrder(selector(element), lModel));
            return ordered.ToArray();
        }

        private static int GetOrder<TKey>(TKey element, IList<TKey> model)
        {
            // Unlisted keys get Count, one past the last index: with model [b, a], b ranks 0, a
            // ranks 1 and c ranks 2.
            if (!model.Contains(element))
                return model.Count;

            return model.IndexOf(element);
        }
    }
}
