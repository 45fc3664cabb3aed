using System.Collections.Generic;
using Workspaces;

namespace jpZEdoOKftyxt6jG8B3
{
    /// <summary>Lists the workspaces of the account.</summary>
    internal interface ihxmt5OrMW8nJDwCbod
    {
        /// <summary>Returns the workspaces.</summary>
        ICollection<Workspace> Km9nhRrQB4a();
    }
}
