/*
 * Tells whether an object is the first or last entry of an IXtraCollection, by reference identity.
 * Both checks give false on an empty collection instead of indexing out of range.
 */
using DevExpress.Utils.Base;

namespace DevExpress.Utils.Design {
    static class IXtraCollectionExtensions {
        public static bool IsFirstItem(this IXtraCollection list, object item) {
            return list.Count != 0
                && object.ReferenceEquals(item, list[0]);
        }
        public static bool IsLastItem(this IXtraCollection list, object item) {
            return list.Count != 0
                && object.ReferenceEquals(item, list[list.Count - 1]);
        }
    }
}
