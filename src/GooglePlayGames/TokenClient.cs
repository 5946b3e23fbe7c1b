namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;

    /// <summary>
    /// Abstract representation of an android.auth.common.api.GoogleTokenClient. All functionality
    /// should be synchronous.  
    /// </summary>
    internal interface TokenClient
    {
        /// <summary>
        /// The synchronous overloads return the value directly. The callback overloads deliver it
        /// together with a status code.
        /// </summary>
        string GetEmail();

        void GetEmail(Action<CommonStatusCodes, string> callback);

        string GetAccessToken();

        /// <summary>
        /// An ID token is requested for the given server client ID and delivered asynchronously.
        /// </summary>
        void GetIdToken(string serverClientId, Action<string> idTokenCallback);
       
        void SetRationale(string rationale);
    }
}
