using System;
using System.Security.Cryptography;
using System.Text;
using FastReport.Auth;
using FastReport.Utils;

namespace FastReport.Cloud.FastReport
{
    /// <summary>
    /// FastReport Cloud settings: the server address, the application key and the API key, kept in the config file.
    /// </summary>
    public sealed class FRCloudOptions
    {
        private static readonly FRCloudOptions instance = new FRCloudOptions();
        private string applicationKey = "";

        /// <summary>Gets the options.</summary>
        public static FRCloudOptions Instance
        {
            get { return instance; }
        }

        private static XmlItem AuthItem
        {
            get { return Config.Root.FindItem("Matrix").FindItem("Auth"); }
        }

        /// <summary>Gets the address of the cloud server.</summary>
        public string GetServerUrl()
        {
            string url = AuthItem.GetProp("ServerUrl");
            return string.IsNullOrEmpty(url) ? "http://127.0.0.1:5000" : url;
        }

        /// <summary>Sets the address of the cloud server.</summary>
        public void SetServerUrl(string value)
        {
            AuthItem.SetProp("ServerUrl", value);
        }

        /// <summary>Gets the application key.</summary>
        public string GetApplicationKey()
        {
            return applicationKey;
        }

        /// <summary>Sets the application key.</summary>
        public void SetApplicationKey(string value)
        {
            applicationKey = value;
        }

        /// <summary>Keeps the application key and the user's API key (encrypted) in the config file.</summary>
        public void SaveAuthOptions()
        {
            AuthItem.SetProp("ApplicationKey", applicationKey);
            byte[] key = ProtectedData.Protect(Encoding.UTF8.GetBytes(AuthService.Instance.User.ApiKey), null, DataProtectionScope.CurrentUser);
            AuthItem.SetProp("ApiKey", Convert.ToBase64String(key));
        }

        /// <summary>Removes the keys from the config file.</summary>
        public void ResetAuthOptions()
        {
            AuthItem.SetProp("ApplicationKey", "");
            AuthItem.SetProp("ApiKey", "");
        }

        /// <summary>Decrypts an API key kept by <see cref="SaveAuthOptions"/>; an empty string if it can't.</summary>
        public string DecryptKey(string value)
        {
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
