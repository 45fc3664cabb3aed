/*
 * Aggregate functions implemented as accumulators. Each class takes raw values one at a time
 * through AddValue, can absorb another instance of the same class through Merge, and reports its
 * result through GetValue. Arithmetic and comparisons go through dynamic, so the operators are
 * chosen at run time from the actual value types. Sum, average, min, max, first and last keep a
 * running value, the count classes keep a counter or a key set, and the variance family keeps
 * every value and computes on demand. Merge does nothing when handed an aggregate of a different
 * class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace FastReport.AdvMatrix
{
  /// <summary>
  /// Represents the SUM aggregate function.
  /// </summary>
  public class SumAggregate : AggregateBase
  {
    /// <summary>
    /// Running total, null until the first value arrives; that value is stored as-is, so the result
    /// keeps the input's type.
    /// </summary>
    object value;

    /// <inheritdoc/>
    public override void AddValue(object value)
    {
      if (this.value == null)
      {
        this.value = value;
      }
      else
      {
        // dynamic picks the + overload from the runtime types, so int 2 + int 3 gives int 5, and
        // mixed types follow normal C# promotion.
        this.value = (dynamic)this.value + (dynamic)value;
      }
    }

    /// <inheritdoc/>
    public override object GetValue()
    {
      return value;
    }

    /// <inheritdoc/>
    public override void Merge(AggregateBase aggr)
    {
      SumAggregate sum = aggr as SumAggregate;
      if (sum != null)
      {
        // The other sum's total is folded in as if it were one more added value.
        AddValue(sum.value);
      }
    }
  }

  /// <summary>
  /// Represents the AVG aggregate function.
  /// </summary>
  public class AvgAggregate : AggregateBase
  {
    object value;
    /// <summary>
    /// Number of AddValue calls, used as the divisor.
    /// </summary>
    int count;

    /// <inheritdoc/>
    public override void AddValue(object value)
    {
      if (this.value == null)
      {
        this.value = value;
      }
      else
      {
        this.value = (dynamic)this.value + (dynamic)value;
      }
      count++;
    }

    /// <inheritdoc/>
    public override object GetValue()
    {
      if (count == 0)
        return null;

      // Floating and decimal totals divide by the int count in their own type; integer totals
      // divide by a double, so 7 / 2 yields 3.5 rather than 3.
      if (value is float || value is double || value is decimal)
        return (dynamic)value / count;

      return (dynamic)value / (double)count;
    }

    /// <inheritdoc/>
    public override void Merge(AggregateBase aggr)
    {
      AvgAggregate avg = aggr as AvgAggregate;
      if (avg != null && avg.value != null)
      {
        // Totals and counts are combined directly; going through AddValue would count the merged
        // total as a single item. A merged average with no value leaves this one unchanged.
        this.value = this.value == null ? avg.value : (dynamic)this.value + (dynamic)avg.value;
        count += avg.count;
      }
    }
  }

  /// <summary>
  /// Represents the MIN aggregate function.
  /// </summary>
  public class MinAggregate : AggregateBase
  {
    /// <summary>
    /// Smallest value seen; the first value is taken unconditionally.
    /// </summary>
    object value;

    /// <inheritdoc/>
    public override void AddValue(object value)
    {
      if (this.value == null)
      {
        this.value = value;
      }
      else if ((dynamic)value < (dynamic)this.value)
      {
        // Replaces only on a strictly smaller value, so among equal values the earliest stays.
        this.value = value;
      }
    }

    /// <inheritdoc/>
    public override object GetValue()
    {
      return value;
    }

    /// <inheritdoc/>
    public override void Merge(AggregateBase aggr)
    {
      MinAggregate min = aggr as MinAggregate;
      if (min != null)
      {
        AddValue(min.value);
      }
    }
  }

  /// <summary>
  /// Represents the MAX aggregate function.
  /// </summary>
  public class MaxAggregate : AggregateBase
  {
    object value;

    /// <inheritdoc/>
    public override void AddValue(object value)
    {
      if (this.value == null)
      {
        this.value = value;
      }
      else if ((dynamic)value > (dynamic)this.value)
      {
        // Replaces only on a strictly larger value, so among equal values the earliest stays.
        this.value = value;
      }
    }

    /// <inheritdoc/>
    public override object GetValue()
    {
      return value;
    }

    /// <inheritdoc/>
    public override void Merge(AggregateBase aggr)
    {
      MaxAggregate max = aggr as MaxAggregate;
      if (max != null)
      {
        AddValue(max.value);
      }
    }
  }

  /// <summary>
  /// Represents the COUNT aggregate function.
  /// </summary>
  public class CountAggregate : AggregateBase
  {
    /// <summary>
    /// Counts every AddValue call, nulls included, since the value is never inspected.
    /// </summary>
    int count;

    /// <inheritdoc/>
    public override void AddValue(object value)
    {
      count++;
    }

    /// <inheritdoc/>
    public override object GetValue()
    {
      return count;
    }

    /// <inheritdoc/>
    public override void Merge(AggregateBase aggr)
    {
      CountAggregate cnt = aggr as CountAggregate;
      if (cnt != null)
      {
        count += cnt.count;
      }
    }
  }

  /// <summary>
  /// Represents the CountDistinct aggregate function.
  /// </summary>
  public class CountDistinctAggregate : AggregateBase
  {
    Hashtable hash;

    /// <inheritdoc/>
    public override void AddValue(object value)
    {
      // Hashtable keys are unique by Equals and GetHashCode, so repeated values overwrite one
      // entry; the stored 1 is only a placeholder.
      hash[value] = 1;
    }

    /// <inheritdoc/>
    public override object GetValue()
    {
      // The number of distinct keys is the result.
      return hash.Keys.Count;
    }

    /// <inheritdoc/>
    public override void Merge(AggregateBase aggr)
    {
      CountDistinctAggregate cnt = aggr as CountDistinctAggregate;
      if (cnt != null)
      {
        foreach (DictionaryEntry entry in cnt.hash)
        {
          // Takes the union of both key sets, so a value present in both is counted once.
          hash[entry.Key] = 1;
        }
      }
    }

    /// <inheritdoc/>
    public CountDistinctAggregate()
      : base()
    {
      hash = new Hashtable();
    }
  }

  /// <summary>
  /// Represents the VAR aggregate function.
  /// </summary>
  public class VarAggregate : AggregateBase
  {
    /// <summary>
    /// Every value is kept because the mean must be known before deviations can be summed.
    /// </summary>
    List<object> values;

    /// <inheritdoc/>
    public override void AddValue(object value)
    {
      values.Add(value);
    }

    /// <inheritdoc/>
    public override object GetValue()
    {
      // Sample variance divides by n-1, so fewer than two values give no result.
      if (values.Count < 2)
        return null;

      double avg = 0;

      foreach (object value in values)
      {
        avg += (double)(dynamic)value;
      }

      avg /= values.Count;

      double var = 0;
      foreach (object value in values)
      {
        var += Math.Pow((double)(dynamic)value - avg, 2);
      }

      // Values 1, 2, 3 give mean 2 and squared deviations 1+0+1=2; dividing by n-1=2 gives 1.
      return var / (values.Count - 1);
    }

    /// <inheritdoc/>
    public override void Merge(AggregateBase aggr)
    {
      VarAggregate native = aggr as VarAggregate;
      if (native != null)
      {
        // Merging concatenates the raw values, giving the same result as adding them all to one
        // instance.
        values.AddRange(native.values);
      }
    }

    /// <inheritdoc/>
    public VarAggregate()
      : base()
    {
      values = new List<object>();
    }
  }

  /// <summary>
  /// Represents the VARP aggregate function.
  /// </summary>
  public class VarPAggregate : AggregateBase
  {
    List<object> values;

    /// <inheritdoc/>
    public override void AddValue(object value)
    {
      values.Add(value);
    }

    /// <inheritdoc/>
    public override object GetValue()
    {
      // Population variance divides by n, so a single value is enough and yields 0.
      if (values.Count == 0)
        return null;

      double avg = 0;

      foreach (object value in values)
      {
        avg += (double)(dynamic)value;
      }

      avg /= values.Count;

      double var = 0;
      foreach (object value in values)
      {
        var += Math.Pow((double)(dynamic)value - avg, 2);
      }

      // Values 1, 2, 3 give 2 / 3, about 0.667.
      return var / values.Count;
    }

    /// <inheritdoc/>
    public override void Merge(AggregateBase aggr)
    {
      VarPAggregate native = aggr as VarPAggregate;
      if (native != null)
      {
        values.AddRange(native.values);
      }
    }

    /// <inheritdoc/>
    public VarPAggregate()
      : base()
    {
      values = new List<object>();
    }
  }

  /// <summary>
  /// Represents the STDEV aggregate function.
  /// </summary>
  public class StDevAggregate : VarAggregate
  {
    /// <inheritdoc/>
    public override object GetValue()
    {
      // Reuses the sample variance; the null for too few values passes through.
      object var = base.GetValue();
      if (var == null)
        return null;
      // A variance of 1 gives a deviation of 1.
      return Math.Sqrt((double)var);
    }
  }

  /// <summary>
  /// Represents the STDEVP aggregate function.
  /// </summary>
  public class StDevPAggregate : VarPAggregate
  {
    /// <inheritdoc/>
    public override object GetValue()
    {
      object var = base.GetValue();
      if (var == null)
        return null;
      // A population variance of 2/3 gives about 0.816.
      return Math.Sqrt((double)var);
    }
  }

  /// <summary>
  /// Represents the FIRST aggregate function.
  /// </summary>
  public class FirstAggregate : AggregateBase
  {
    /// <summary>
    /// Holds the first non-null value seen.
    /// </summary>
    object value;

    /// <inheritdoc/>
    public override void AddValue(object value)
    {
      // A null value does not fill the slot, so the first non-null value wins.
      if (this.value == null)
      {
        this.value = value;
      }
    }

    /// <inheritdoc/>
    public override object GetValue()
    {
      return value;
    }

    /// <inheritdoc/>
    public override void Merge(AggregateBase aggr)
    {
      FirstAggregate first = aggr as FirstAggregate;
      if (first != null)
      {
        // The merged value is taken only if this instance has none yet, so the order of merging
        // decides the result.
        AddValue(first.value);
      }
    }
  }

  /// <summary>
  /// Represents the LAST aggregate function.
  /// </summary>
  public class LastAggregate : AggregateBase
  {
    object value;

    /// <inheritdoc/>
    public override void AddValue(object value)
    {
      // Overwrites unconditionally, null included.
      this.value = value;
    }

    /// <inheritdoc/>
    public override object GetValue()
    {
      return value;
    }

    /// <inheritdoc/>
    public override void Merge(AggregateBase aggr)
    {
      LastAggregate last = aggr as LastAggregate;
      if (last != null)
      {
        // The merged aggregate's last value replaces this one's, even when it is null.
        AddValue(last.value);
      }
    }
  }

  /// <summary>
  /// Represents the Values list aggregate function.
  /// </summary>
  public class ValuesListAggregate : UserAggregate
  {
  }
}
