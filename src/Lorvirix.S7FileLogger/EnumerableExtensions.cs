/*
 * Treats a null sequence and an empty one alike; the check may start enumerating the sequence.
 */
using System.Collections.Generic;
using System.Linq;

public static class EnumerableExtensions {
  public static bool IsNullOrEmpty<T>(this IEnumerable<T> collection) {
    return collection == null || !collection.Any();
  }
}
