using System.Collections.Generic;

namespace Zaltanix.Core.Game.Utils.ExtensionMethods
{
    public static class EnumerableExtensions
    {
        public static string ToReadableString<T>(this IEnumerable<T> items, string separator)
        {
            return string.Join(separator, items);
        }
    }
}
