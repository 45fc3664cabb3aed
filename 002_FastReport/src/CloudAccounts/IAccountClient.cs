
namespace CloudAccounts
{
    /// <summary>Client of the account's settings.</summary>
    internal interface IAccountClient
    {
        /// <summary>Gets the account's settings.</summary>
        AccountInfo GetAccountInfo();
    }
}
