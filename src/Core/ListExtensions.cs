/*
 * Helpers on lists.
 */
using System.Collections.Generic;

namespace Belsavel.Core
{
    public static class ListExtensions
    {
        /// <summary>
        /// Skips null items; the class constraint lets T be compared with null.
        /// </summary>
        public static void AddIfNotNull<T>(this List<T> list, T item) where T : class
        {
            if (item != null)
            {
                list.Add(item);
            }
        }
    }
}
