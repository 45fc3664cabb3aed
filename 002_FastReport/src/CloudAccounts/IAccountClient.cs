using WB23gkIn4wg5XnQ6lNt;

namespace TvEdWNOW7xAZ9wE1eE4
{
    /// <summary>Client of the account's settings.</summary>
    internal interface IAccountClient
    {
        /// <summary>Gets the account's settings.</summary>
        AccountInfo GetAccountInfo();
    }
}
