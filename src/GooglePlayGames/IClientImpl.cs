namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.Native.PInvoke;

    /// <summary>
    /// An "implementation" of the client pieces of the Google Login & Games for Android SDK.
    /// This is used to abstract similar support on iOS behind a single singleton that does not
    /// need to change across the platforms. This interface should support the available set
    /// of functionality on both platforms.
    /// </summary>
    internal interface IClientImpl
    {
        /// <summary>
        /// Creates the platform configuration for the native Android SDK.
        /// </summary>
        /// <remarks>The Android SDK uses a templated listener for events (i.e. achievement unlocked,
        /// incremental achievement step, score updated, etc.) and we require all event listeners to
        /// be provided before the native client is initialized. As such, we must use a static
        /// template method to create new listeners. Because iOS is a bit more friendly about not
        /// using static methods, we use a factory method to make it easier to create and pass
        /// the 'type' of object to be created.</remarks>
        PlatformConfiguration CreatePlatformConfiguration();

        /// <summary>
        /// Creates a token client that is reset if reset is true.
        /// </summary>
        /// <returns>The token client.</returns>
        /// <param name="playerId">Player identifier.</param>
        /// <param name="reset">If set to <c>true</c> reset.</param>
        TokenClient CreateTokenClient(string playerId, bool reset);

        /// <summary>
        /// Gets the stats about the game, players activity, etc.
        /// </summary>
        /// <param name="callback">Callback for these stats.</param>
        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats> callback);
    }
}
