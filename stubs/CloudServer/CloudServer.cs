// Stand-in for the FastReport Cloud server (accounts, workspaces, report and template files, data sources) and its OAuth sign-in,
// and for the Dropbox, Google Drive and FastCloud storages (their OAuth code/token exchange and uploads).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json.Linq;

namespace Stubs.CloudServer
{
    /// <summary>
    /// A small HttpListener server on 127.0.0.1 that answers the cloud clients' requests and keeps what they upload.
    /// </summary>
    public class CloudServer
    {
        private sealed class Entry
        {
            public string Id, Name, ParentId, Workspace, Store;
            public bool IsFolder;
            public byte[] Content = new byte[0];
            public DateTime Edited = DateTime.UtcNow;
        }

        private readonly Dictionary<string, Entry> entries = new Dictionary<string, Entry>();
        private readonly Dictionary<string, JObject> dataSources = new Dictionary<string, JObject>();
        private readonly Dictionary<string, string> codes = new Dictionary<string, string>();
        private readonly HashSet<string> tokens = new HashSet<string>();
        private readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
        private readonly HashSet<string> storageCodes = new HashSet<string>();
        private readonly Dictionary<string, byte[]> storedFiles = new Dictionary<string, byte[]>();
        private readonly JArray workspaces = new JArray();
        private HttpListener listener;
        private Thread thread;
        private int nextId;

        /// <summary>Gets the API key the server accepts.</summary>
        public string ApiKey { get; }

        /// <summary>Gets the id of the workspace whose tariff has expired: its folders answer 402.</summary>
        public string ExpiredWorkspaceId { get { return "ws-expired"; } }

        /// <summary>Creates the server with two workspaces, "Main" (the default) and "Expired".</summary>
        public CloudServer(string apiKey)
        {
            ApiKey = apiKey;
            AddWorkspace("ws-main", "Main");
            AddWorkspace(ExpiredWorkspaceId, "Expired");
        }

        /// <summary>Starts serving on http://127.0.0.1:port/.</summary>
        public void Start(int port)
        {
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        /// <summary>Stops the server.</summary>
        public void Stop()
        {
            listener.Close();
            thread.Join();
        }

        private void AddWorkspace(string id, string name)
        {
            JObject ws = new JObject { ["id"] = id, ["name"] = name, ["locale"] = "en" };
            foreach (string store in new[] { "Templates", "Reports", "Exports" })
            {
                Entry root = new Entry { Id = id + "-" + store, Name = store, IsFolder = true, Workspace = id, Store = store };
                entries[root.Id] = root;
                ws[store.ToLower() + "Folder"] = new JObject { ["folderId"] = root.Id, ["bytesUsed"] = 0 };
            }
            workspaces.Add(ws);
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                HttpListenerResponse response = context.Response;
                try
                {
                    lock (entries)
                        Handle(context.Request, response);
                }
                catch (Exception e)
                {
                    Write(response, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message));
                }
                response.Close();
            }
        }

        private void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            string path = request.Url.AbsolutePath.Trim('/');
            string[] parts = path.Split('/');
            string method = request.HttpMethod;
            MemoryStream input = new MemoryStream();
            request.InputStream.CopyTo(input);
            string body = Encoding.UTF8.GetString(input.ToArray());
            if (HandleStorage(path, request, response, input.ToArray(), body))
                return;
            if (path.StartsWith("api/Authorization/"))
            {
                HandleSignIn(parts[2], request, response, body);
                return;
            }
            if (!IsAuthorized(request.Headers["Authorization"]))
            {
                Write(response, 401, "text/plain", Encoding.UTF8.GetBytes("Unauthorized"));
                return;
            }
            if (path == "api/manage/v1/UserSettings")
                Json(response, new JObject { ["defaultSubscription"] = "ws-main" });
            else if (path == "api/manage/v1/Subscriptions")
                Json(response, new JObject { ["subscriptions"] = workspaces, ["count"] = workspaces.Count, ["skip"] = 0, ["take"] = workspaces.Count });
            else if (parts[0] == "download")
                Download(response, Find(parts[1]));
            else if (path.StartsWith("api/rp/v1/"))
                HandleFiles(parts, method, request, response, body);
            else if (path.StartsWith("api/data/v1/DataSources"))
                HandleDataSources(parts, method, request, response, body);
            else
                Write(response, 404, "text/plain", new byte[0]);
        }

        private void HandleSignIn(string step, HttpListenerRequest request, HttpListenerResponse response, string body)
        {
            if (step == "authorize")
            {
                // the stand-in signs the user in at once and sends the browser back with a code
                string code = NewId();
                // The code_challenge_method parameter is ignored and SHA-256 (S256) is always
                // assumed when the code is redeemed, whereas PKCE also defines a plain method.
                codes[code] = request.QueryString["code_challenge"];
                string redirect = request.QueryString["redirect_uri"] + "?code=" + code + "&state=" + Uri.EscapeDataString(request.QueryString["state"])
                    + "&scope=" + Uri.EscapeDataString(request.QueryString["scope"]) + "&some_state=" + Uri.EscapeDataString(request.QueryString["some_state"]);
                response.Redirect(redirect);
            }
            else if (step == "token")
            {
                var form = HttpUtility.ParseQueryString(body);
                string challenge;
                // Neither client_id nor redirect_uri is checked here, though OAuth 2.0 requires
                // redirect_uri to match the one given to authorize.
                bool granted = form["grant_type"] == "refresh_token" ? tokens.Contains(form["refresh_token"])
                    : codes.TryGetValue(form["code"] ?? "", out challenge) && codes.Remove(form["code"]) && Challenge(form["code_verifier"]) == challenge;
                if (!granted)
                {
                    Write(response, 400, "application/json", Encoding.UTF8.GetBytes("{\"error\":\"invalid_grant\"}"));
                    return;
                }
                long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
                string access = Token(new JObject { ["sub"] = "user-1", ["email"] = "user@example.com", ["preferred_username"] = "user", ["name"] = "Cloud User" });
                string refresh = NewId();
                string id = Token(new JObject { ["iat"] = now, ["exp"] = now + 3600, ["scope"] = new JArray("offline_access", "openid", "email", "profile") });
                // These tokens never lapse: expires_in says 3600 seconds but nothing here enforces
                // it. Only end-session removes the access token, and the refresh token always
                // stays. A real OAuth server refuses an access token once it has expired.
                tokens.Add(access);
                tokens.Add(refresh);
                sessions[id] = access;
                Json(response, new JObject
                {
                    ["access_token"] = access,
                    ["id_token"] = id,
                    ["token_type"] = "Bearer",
                    ["expires_in"] = 3600,
                    ["refresh_token"] = refresh
                });
            }
            else if (step == "end-session")
            {
                string access;
                if (sessions.TryGetValue(request.QueryString["id_token_hint"] ?? "", out access))
                    tokens.Remove(access);
                response.Redirect(request.QueryString["post_log_out_redirect_uri"]);
            }
            else
                Write(response, 200, "text/html", Encoding.UTF8.GetBytes("<html><body>You may close this page.</body></html>"));
        }

        /// <summary>Returns the file uploaded to the storage ("Dropbox", "GoogleDrive" or "FastCloud") under the name, or null.</summary>
        public byte[] GetStoredFile(string storage, string name)
        {
            byte[] content;
            lock (entries)
                return storedFiles.TryGetValue(storage + "/" + name, out content) ? content : null;
        }

        private bool HandleStorage(string path, HttpListenerRequest request, HttpListenerResponse response, byte[] raw, string body)
        {
            if (path == "o/oauth2/auth" || path == "oauth2/authorize")
            {
                // Google's and Dropbox's sign-in page: the stand-in signs in at once and shows the code to copy
                string code = NewId();
                storageCodes.Add(code);
                Write(response, 200, "text/html", Encoding.UTF8.GetBytes("<html><head><title>Success code=" + code + "</title></head><body>" + code + "</body></html>"));
            }
            else if (path == "o/oauth2/token" || path == "oauth2/token" || path == "api/v1/token")
            {
                // Google sends JSON, Dropbox and FastCloud (e-mail and password; the password is the API key) a form
                string code = path == "o/oauth2/token" ? (string)JObject.Parse(body)["code"] : HttpUtility.ParseQueryString(body)["code"];
                bool granted = path == "api/v1/token" ? HttpUtility.ParseQueryString(body)["password"] == ApiKey : storageCodes.Remove(code ?? "");
                if (!granted)
                {
                    Write(response, 400, "application/json", Encoding.UTF8.GetBytes("{\"error\":\"invalid_grant\"}"));
                    return true;
                }
                string token = NewId();
                tokens.Add(token);
                Json(response, new JObject { ["access_token"] = token, ["token_type"] = "bearer" });
            }
            else if (path == "upload/drive/v2/files" || path == "2/files/upload" || path == "api/v1/files")
            {
                // the bearer token (Dropbox, FastCloud) or access_token (Google); the API key stands for a token made in Dropbox's app console
                string auth = request.Headers["Authorization"] ?? "";
                string token = path == "upload/drive/v2/files" ? request.QueryString["access_token"] : auth.StartsWith("Bearer ") ? auth.Substring(7) : "";
                if (!tokens.Contains(token ?? "") && token != ApiKey)
                {
                    Write(response, 401, "text/plain", Encoding.UTF8.GetBytes("Unauthorized"));
                    return true;
                }
                string name;
                if (path == "2/files/upload")
                {
                    name = ((string)JObject.Parse(request.Headers["Dropbox-API-Arg"])["path"]).TrimStart('/');
                    storedFiles["Dropbox/" + name] = raw;
                }
                else if (path == "api/v1/files")
                {
                    name = request.QueryString["name"];
                    storedFiles["FastCloud/" + name] = raw;
                }
                else
                {
                    // multipart/related: the JSON metadata with the title, then the file
                    Encoding latin1 = Encoding.GetEncoding(28591);
                    string boundary = "--" + request.ContentType.Split(new[] { "boundary=" }, StringSplitOptions.None)[1].Trim('"');
                    string[] parts = latin1.GetString(raw).Split(new[] { boundary }, StringSplitOptions.None);
                    string meta = parts[1].Substring(parts[1].IndexOf("\r\n\r\n") + 4);
                    name = (string)JObject.Parse(meta)["title"];
                    string file = parts[2].Substring(parts[2].IndexOf("\r\n\r\n") + 4);
                    storedFiles["GoogleDrive/" + name] = latin1.GetBytes(file.Substring(0, file.Length - 2));
                }
                Json(response, new JObject { ["id"] = NewId(), ["name"] = name });
            }
            else
                return false;
            return true;
        }

        private void HandleFiles(string[] parts, string method, HttpListenerRequest request, HttpListenerResponse response, string body)
        {
            // api/rp/v1/{Templates|Reports}/{Folder|File}/{id}[/{File|Folder|Rename|ListFolderAndFiles}]
            Entry entry = Find(parts[5]);
            if (entry == null)
            {
                Write(response, 404, "text/plain", new byte[0]);
                return;
            }
            if (entry.Workspace == ExpiredWorkspaceId)
            {
                Write(response, 402, "text/plain", Encoding.UTF8.GetBytes("Payment Required"));
                return;
            }
            string action = parts.Length > 6 ? parts[6] : "";
            JObject data = body.Length > 0 ? JObject.Parse(body) : null;
            if (method == "POST")
            {
                Entry created = new Entry { Id = NewId(), Name = (string)data["name"], ParentId = entry.Id, Workspace = entry.Workspace, Store = entry.Store, IsFolder = action == "Folder" };
                if (!created.IsFolder)
                    created.Content = Convert.FromBase64String((string)data["content"] ?? "");
                entries[created.Id] = created;
                Json(response, ToJson(created));
            }
            else if (method == "PUT" && action == "Rename")
            {
                entry.Name = (string)data["name"];
                entry.Edited = DateTime.UtcNow;
                Json(response, ToJson(entry));
            }
            else if (method == "DELETE")
            {
                foreach (Entry e in entries.Values.Where(e => e.Id == entry.Id || IsInside(e, entry.Id)).ToList())
                    entries.Remove(e.Id);
                Write(response, 204, "text/plain", new byte[0]);
            }
            else if (action == "ListFolderAndFiles")
                Json(response, List(entry.Id, request.QueryString));
            else
                Json(response, ToJson(entry));
        }

        private JObject List(string folderId, System.Collections.Specialized.NameValueCollection query)
        {
            IEnumerable<Entry> items = entries.Values.Where(e => e.ParentId == folderId);
            string search = query["searchPattern"];
            if (!string.IsNullOrEmpty(search))
                items = items.Where(e => e.Name.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0);
            Func<Entry, object> key = e => e.Name;
            if (query["orderBy"] == "ModifiedTime")
                key = e => e.Edited;
            else if (query["orderBy"] == "Size")
                key = e => e.Content.Length;
            items = string.Equals(query["desc"], "true", StringComparison.OrdinalIgnoreCase) ? items.OrderByDescending(key) : items.OrderBy(key);
            List<Entry> all = items.ToList();
            int skip = int.Parse(query["skip"] ?? "0");
            int take = int.Parse(query["take"] ?? "100");
            return new JObject
            {
                ["files"] = new JArray(all.Skip(skip).Take(take).Select(ToJson)),
                ["count"] = all.Count,
                ["skip"] = skip,
                ["take"] = take
            };
        }

        private void HandleDataSources(string[] parts, string method, HttpListenerRequest request, HttpListenerResponse response, string body)
        {
            // api/data/v1/DataSources[/{id}[/{fetch|updateSubscription|rename|connectionString}]]
            JObject data = body.Length > 0 ? JObject.Parse(body) : null;
            if (parts.Length == 4)
            {
                if (method == "POST")
                {
                    data["id"] = NewId();
                    data["status"] = "Connected";
                    dataSources[(string)data["id"]] = data;
                    Json(response, data);
                    return;
                }
                string search = request.QueryString["searchPattern"];
                List<JObject> all = dataSources.Values.Where(d => string.IsNullOrEmpty(search) || ((string)d["name"]).Contains(search)).ToList();
                int skip = int.Parse(request.QueryString["skip"] ?? "0");
                int take = int.Parse(request.QueryString["take"] ?? "100");
                Json(response, new JObject { ["dataSources"] = new JArray(all.Skip(skip).Take(take)), ["count"] = all.Count, ["skip"] = skip, ["take"] = take });
                return;
            }
            JObject source;
            if (!dataSources.TryGetValue(parts[4], out source))
            {
                Write(response, 404, "text/plain", new byte[0]);
                return;
            }
            string action = parts.Length > 5 ? parts[5] : "";
            if (method == "PUT")
            {
                string field = action == "updateSubscription" ? "subscriptionId" : action == "rename" ? "name" : action;
                if (data?[field] == null)
                {
                    Write(response, 400, "text/plain", new byte[0]);
                    return;
                }
                source[field] = data[field];
                Write(response, 204, "text/plain", new byte[0]);
            }
            else
                Json(response, source);
        }

        private bool IsAuthorized(string header)
        {
            if (header == null)
                return false;
            if (header.StartsWith("Bearer "))
                return tokens.Contains(header.Substring(7));
            if (header.StartsWith("Basic "))
                return Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))) == "apikey:" + ApiKey;
            return false;
        }

        private bool IsInside(Entry e, string folderId)
        {
            while (e.ParentId != null)
            {
                if (e.ParentId == folderId)
                    return true;
                e = Find(e.ParentId);
            }
            return false;
        }

        private Entry Find(string id)
        {
            Entry entry;
            return id != null && entries.TryGetValue(id, out entry) ? entry : null;
        }

        private void Download(HttpListenerResponse response, Entry entry)
        {
            if (entry == null || entry.IsFolder)
                Write(response, 404, "text/plain", new byte[0]);
            else if (entry.Workspace == ExpiredWorkspaceId)
                Write(response, 402, "text/plain", new byte[0]);
            else
                Write(response, 200, "application/octet-stream", entry.Content);
        }

        private static JObject ToJson(Entry e)
        {
            return new JObject
            {
                ["id"] = e.Id,
                ["name"] = e.Name,
                ["parentId"] = e.ParentId,
                ["type"] = e.IsFolder ? "Folder" : "File",
                ["size"] = e.Content.Length,
                ["subscriptionId"] = e.Workspace,
                ["editedTime"] = e.Edited
            };
        }

        private string NewId()
        {
            return (++nextId).ToString("x8") + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private static string Base64Url(byte[] bytes)
        {
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        private static string Challenge(string verifier)
        {
            using (SHA256 sha = SHA256.Create())
                return Base64Url(sha.ComputeHash(Encoding.UTF8.GetBytes(verifier ?? "")));
        }

        private string Token(JObject claims)
        {
            return Base64Url(Encoding.UTF8.GetBytes("{\"alg\":\"none\"}")) + "." + Base64Url(Encoding.UTF8.GetBytes(claims.ToString())) + "." + NewId();
        }

        private static void Json(HttpListenerResponse response, JToken value)
        {
            Write(response, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(value.ToString()));
        }

        private static void Write(HttpListenerResponse response, int status, string contentType, byte[] content)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = content.Length;
            response.OutputStream.Write(content, 0, content.Length);
        }
    }
}
