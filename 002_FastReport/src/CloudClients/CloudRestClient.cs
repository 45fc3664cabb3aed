/*
 * Client for data-source records on the cloud server. Each public method builds a relative path
 * from one shared root string plus an id or query, creates a request through the base class, and
 * then either deserializes the JSON reply or only checks the status. SubmitDocument, UpdateItem,
 * CreateItem and UploadItem send a JSON body through CreatePostRequest, while GetFilteredList,
 * GetPageInfo and DeleteItem send none. Every path starts with the same table string, so changing
 * it moves all endpoints at once.
 */
using FastReport.Auth;
using System;
using System.Runtime.CompilerServices;
using System.Text;
using CloudBase;
using Localization4;
using FastReport.Cloud.FastReport.Models.DataSource;
using DataSourceGroupRequests;
using DataSourceNameRequests;
using DataSourceConnectionRequests;

#nullable disable
namespace CloudClients
{
  internal class CloudRestClient : CloudClientBase, ICloudClient
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CloudRestClient(AuthService authService)
      : base(authService)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public CloudDataSourceInfo SubmitDocument(CloudDataSourceInfo info)
    {
      string path = BuildRootPath();
      // The info is sent as JSON to the bare root path, and the reply is read as a new
      // CloudDataSourceInfo; any status other than 200 throws.
      return ReadJsonResponse<CloudDataSourceInfo>(CreatePostRequest<CloudDataSourceInfo>(path, info, StringTable.GetString(255440), StringTable.GetString(260126), StringTable.GetString(260126)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DataSourceResult GetFilteredList(DataSourceQuery query)
    {
      string path = BuildQueryString(query);
      // The query parameters travel inside the path string, and CreateRequest later splits them
      // off at the '?'.
      return ReadJsonResponse<DataSourceResult>(CreateRequest(path, StringTable.GetString(261588), StringTable.GetString(260126)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public CloudDataSourceInfo GetPageInfo(string id)
    {
      string path = BuildFilterPath(id);
      // The id is substituted into a path template rather than appended; see BuildFilterPath.
      return ReadJsonResponse<CloudDataSourceInfo>(CreateRequest(path, StringTable.GetString(261588), StringTable.GetString(260126)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DeleteItem(string id)
    {
      string path = BuildDeletePath(id);
      // SendRequest treats only 200 or 204 as success, so this method returns nothing and throws
      // on any other status.
      SendRequest(CreateRequest(path, StringTable.GetString(261588), StringTable.GetString(260126)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateItem(string id, DataSourceUpdateRequest update)
    {
      string path = BuildUpdatePath(id);
      // UpdateItem, CreateItem and UploadItem differ only in path suffix and body type. Each
      // passes the same method and content-type strings and ignores the reply body.
      SendRequest(CreatePostRequest<DataSourceUpdateRequest>(path, update, StringTable.GetString(254668), StringTable.GetString(260126), StringTable.GetString(260126)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CreateItem(string id, DataSourceNameUpdate update)
    {
      string path = BuildCreatePath(id);
      SendRequest(CreatePostRequest<DataSourceNameUpdate>(path, update, StringTable.GetString(254668), StringTable.GetString(260126), StringTable.GetString(260126)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UploadItem(string id, DataSourceConnectionUpdate update)
    {
      string path = BuildUploadPath(id);
      SendRequest(CreatePostRequest<DataSourceConnectionUpdate>(path, update, StringTable.GetString(254668), StringTable.GetString(260126), StringTable.GetString(260126)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected string BuildRootPath()
    {
      StringBuilder builder = new StringBuilder();
      builder.Append(StringTable.GetString(261790));
      return builder.ToString();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected string BuildQueryString(DataSourceQuery query)
    {
      StringBuilder builder = new StringBuilder();
      // The '?' is always appended and every parameter ends with '&', so cutting one character at
      // the end removes the last '&'. When no parameter is set, that cut removes the '?' instead.
      // For example, only Skip = 20 gives root?<skip-key>20, and an empty query gives just the
      // root.
      builder.Append(StringTable.GetString(261790)).Append('?');
      if (query.GetSearchPattern() != null)
      {
        // The search pattern is appended verbatim, and nothing on this path escapes it.
        builder.Append(StringTable.GetString(261840)).Append(query.GetSearchPattern()).Append('&');
      }
      // Skip and Take are nullable. Only set values add a parameter, and a value of zero still
      // counts as set.
      if (query.GetSkip().HasValue)
      {
        builder.Append(StringTable.GetString(261046)).Append(query.GetSkip().Value).Append('&');
      }
      if (query.GetTake().HasValue)
      {
        builder.Append(StringTable.GetString(261060)).Append(query.GetTake().Value).Append('&');
      }
      --builder.Length;
      return builder.ToString();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected string BuildFilterPath(string id)
    {
      StringBuilder builder = new StringBuilder();
      builder.Append(StringTable.GetString(261790)).Append(StringTable.GetString(261874));
      // StringBuilder.Replace swaps every occurrence of the placeholder in the whole builder for
      // the id, including any inside the root string.
      builder.Replace(StringTable.GetString(260904), id);
      return builder.ToString();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected string BuildDeletePath(string id)
    {
      StringBuilder builder = new StringBuilder();
      // The id sits between two copies of the same table string, followed by the action suffix:
      // root + separator + id + separator + suffix. A null id concatenates as empty, which leaves
      // the two separators next to each other.
      builder.Append(StringTable.GetString(261790)).Append(StringTable.GetString(7108) + id + StringTable.GetString(7108)).Append(StringTable.GetString(261888));
      return builder.ToString();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected string BuildUpdatePath(string id)
    {
      StringBuilder builder = new StringBuilder();
      builder.Append(StringTable.GetString(261790)).Append(StringTable.GetString(7108) + id + StringTable.GetString(7108)).Append(StringTable.GetString(261902));
      return builder.ToString();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected string BuildCreatePath(string id)
    {
      StringBuilder builder = new StringBuilder();
      builder.Append(StringTable.GetString(261790)).Append(StringTable.GetString(7108) + id + StringTable.GetString(7108)).Append(StringTable.GetString(261942));
      return builder.ToString();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected string BuildUploadPath(string id)
    {
      StringBuilder builder = new StringBuilder();
      // This has the same shape as BuildDeletePath, BuildUpdatePath and BuildCreatePath; only the
      // trailing suffix differs.
      builder.Append(StringTable.GetString(261790)).Append(StringTable.GetString(7108) + id + StringTable.GetString(7108)).Append(StringTable.GetString(165782));
      return builder.ToString();
    }
  }
}
