using System.Collections.Generic;

namespace Workspaces
{
    /// <summary>Lists the workspaces of the account.</summary>
    internal interface IWorkspaceList
    {
        /// <summary>Returns the workspaces.</summary>
        ICollection<Workspace> GetWorkspaces();
    }
}
