/*
 * Holds one property: its id, its offset in its set, a type tag and the value.
 */
namespace PropertySets
{
  internal class PropertySetEntry
  {
    internal uint PropertyId;
    internal uint Offset;
    internal uint ValueType;
    internal object Value;
  }
}
