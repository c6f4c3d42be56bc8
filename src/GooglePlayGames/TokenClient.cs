/*
 * Internal contract for obtaining sign-in tokens. Setters choose whether an auth code, email or id
 * token is requested, and with which client id, account and scopes. FetchTokens runs the request
 * with an integer result callback, and the getters then return the obtained values.
 */
using System;
namespace GooglePlayGames
{
    /// <summary>
    /// Token client.
    /// </summary>
    internal interface TokenClient
    {
        String GetEmail();

        String GetAuthCode();

        String GetIdToken();

        void GetAnotherServerAuthCode(bool reAuthenticateIfNeeded,
            Action<String> callback);

        void Signout();

        void SetRequestAuthCode(bool flag, bool forceRefresh);

        void SetRequestEmail(bool flag);

        void SetRequestIdToken(bool flag);

        void SetWebClientId(string webClientId);

        void SetAccountName(string accountName);

        void AddOauthScopes(String[] scopes);

        void SetHidePopups(bool flag);

        bool NeedsToRun();

        void FetchTokens(Action<int> callback);
    }
}
