/*
 * Declares the client interface that creates token clients and platform configuration, sets popup
 * gravity and fetches player stats. It also declares the token client, which has setters for the
 * requested email, auth code, ID token, scopes and popups, and methods to fetch and read tokens.
 */
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using PlayerStats = GooglePlayGames.BasicApi.PlayerStats;

namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        TokenClient CreateTokenClient(bool reset);


        GooglePlayGames.Native.PInvoke.PlatformConfiguration
            CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);

        /// <summary>
        /// The PlayerStats here comes from the using alias, so it is
        /// GooglePlayGames.BasicApi.PlayerStats, not the Android interface of the same name.
        /// </summary>
        void GetPlayerStats(IntPtr apiClientPtr,
            Action<CommonStatusCodes, PlayerStats> callback);
    }

    internal interface TokenClient
    {
        string GetEmail();

        string GetAuthCode();

        string GetIdToken();

        void GetAnotherServerAuthCode(bool reAuthenticateIfNeeded,
            Action<String> callback);

        void Signout();

        void SetRequestAuthCode(bool flag, bool forceRefresh);

        void SetRequestEmail(bool flag);

        void SetRequestIdToken(bool flag);

        void SetWebClientId(string webClientId);

        void SetAccountName(string accountName);

        void AddOauthScopes(string[] scopes);

        void SetHidePopups(bool flag);

        bool NeedsToRun();

        void FetchTokens(Action<int> callback);
    }
}
