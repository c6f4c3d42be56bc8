/*
 * Internal contract for the platform-specific client layer: it builds the native platform
 * configuration from client settings, creates a token client, loads player statistics through an
 * asynchronous status callback and positions popups.
 */
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;
namespace GooglePlayGames
{
    // Interface for talking to the native client.
    internal interface IClientImpl
    {


        PlatformConfiguration CreatePlatformConfiguration(
           PlayGamesClientConfiguration clientConfig);


        TokenClient CreateTokenClient(bool reset);

        void GetPlayerStats(
            IntPtr apiClientPtr,
            Action<CommonStatusCodes, PlayerStats> callback);

        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
    }
}
