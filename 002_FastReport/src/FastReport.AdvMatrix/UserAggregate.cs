using FastReport.Utils;
using System.Collections.Generic;

namespace FastReport.AdvMatrix
{
  /// <summary>
  /// Represents an aggregate function that collects all added values.
  /// </summary>
  public class UserAggregate : AggregateBase
  {
    private List<object> collection;

    /// <inheritdoc/>
    public override void AddValue(object value)
    {
      collection.Add(value);
    }

    /// <inheritdoc/>
    public override object GetValue()
    {
      // Returns the live list, so values added or merged later also appear in what callers already
      // hold.
      return collection;
    }

    /// <inheritdoc/>
    public override void Merge(AggregateBase aggr)
    {
      // Aggregates of any other type are skipped without error.
      UserAggregate ag = aggr as UserAggregate;
      if (ag != null)
        collection.AddRange(ag.collection);
    }

    /// <inheritdoc/>
    public UserAggregate()
    {
      collection = new List<object>();
    }
  }
}
