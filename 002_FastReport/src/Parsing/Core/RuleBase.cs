/*
 * Base for parse rules: CanHandle tests the statement's current state and is false by default, and
 * Handle consumes it.
 */
using Parsing.Model;
using System.Runtime.CompilerServices;

namespace Parsing.Core
{
  internal abstract class RuleBase
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual bool CanHandle(SqlStatement statement)
    {
      return false;
    }

    public abstract void Handle(SqlStatement statement);
  }
}
