/*
 * Fetches the signed-in account's information from the cloud server. A fixed path is turned into
 * an authorized request by the base class, and the JSON reply is read back as an AccountInfo.
 */
using FastReport.Auth;
using System.Runtime.CompilerServices;
using System.Text;
using CloudBase;
using Localization4;

#nullable disable
namespace CloudAccounts
{
  internal class CloudAccountClient : CloudClientBase, IAccountClient
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CloudAccountClient(AuthService authService)
      : base(authService)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public AccountInfo GetAccountInfo()
    {
      string path = this.BuildAccountPath();
      return ReadJsonResponse<AccountInfo>(CreateRequest(path, StringTable.GetString(261588), StringTable.GetString(260126)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected string BuildAccountPath()
    {
      StringBuilder builder = new StringBuilder();
      // The path is just these two table strings joined, with no id or query part.
      builder.Append(StringTable.GetString(261958)).Append(StringTable.GetString(261990));
      return builder.ToString();
    }
  }
}
