/*
 * Sorts a sequence by a list of (property name, direction) pairs whose property values are read at
 * run time through reflection. The first pair gives the primary ordering, and each later pair adds
 * a ThenBy on the ordering built so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrabeFen
{
    public static class LinqDynamicMultiSortingUtility
    {
        public static IEnumerable<T> MultipleSort<T>(this IEnumerable<T> data, List<Tuple<string, string>> sortExpressions)
        {
            if (sortExpressions == null || !(sortExpressions.Count > 0))
                return data;

            var items = from item in data select item;
            IOrderedEnumerable<T> subset = null;

            for (var i = 0; i < sortExpressions.Count; i++)
            {
                // Copies the loop counter because a for-loop variable is shared across iterations
                // and the deferred sort runs after the loop, when i would equal the count.
                var index = i;
                Func<T, object> by = item => item.GetType().GetProperty(sortExpressions[index].Item1).GetValue(item, null);

                // Only the exact text "asc" sorts ascending; any other value, "ASC" included,
                // sorts descending.
                if (sortExpressions[i].Item2 == "asc")
                    subset = index == 0 ? items.OrderBy(by) : subset.ThenBy(by);
                else
                    subset = index == 0 ? items.OrderByDescending(by) : subset.ThenByDescending(by);
            }
            items = subset;
            return items;
        }
    }
}
