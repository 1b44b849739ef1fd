/*
 * Stores the device id, two access tokens (anonymous and registered), a terms-of-service id and a
 * carrier id in the application's Settings.Default store. Each has a synchronous method plus an
 * async twin that either wraps it in Task.Run or returns an already completed task. Which token is
 * present decides sign-in and first-launch state, and GetExistingAccessToken picks between the two
 * tokens on that basis. Most writers set a Settings.Default property and then call Save, and
 * setting a token also raises SettingChanged. The bypass and routing lists, the two flags and
 * SelectedProtocol are plain properties kept only on this instance.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Mystique.Infrastructure.Properties;
using Mystique.Infrastructure.UserSettings;
using Mystique.Shared;
using UnifiedSDK.Core.Model.Enums;
using UnifiedSDK.Core.Storage;

namespace Mystique.Infrastructure.MystiqueSettings
{
    public class LocalSettingsProvider : ISettingsProvider
    {
        public event EventHandler<SettingChangedEventArgs> SettingChanged;

        public string SelectedProtocol { get; set; }

        public IList<BypassedDomain> BypassedDomains { get; set; }

        public IList<BypassedProcess> BypassedProcesses { get; set; }

        public IList<RoutedDomain> RoutedDomains { get; set; }

        public IList<RoutedProcess> RoutedProcesses { get; set; }

        public bool IsBypassVpnEnabled { get; set; }

        public bool IsRouteViaVpnEnabled { get; set; }

        public Protocol GetSelectedVpnProtocol()
        {
            return Protocol.Automatic;
        }

        public string EnsureDeviceId()
        {
            return EnsureDeviceIdInternal();
        }

        public Task<string> EnsureDeviceIdAsync()
        {
            return Task.Run(EnsureDeviceIdInternal);
        }

        public string GetExistingAccessToken()
        {
            // A non-empty registered token means signed in; otherwise the anonymous token is
            // returned, which may itself be null or empty before any anonymous token has been
            // stored.
            var tokenType = IsSignedIn() ? TokenType.Registered : TokenType.Anonymous;
            return GetAccessToken(tokenType);
        }

        public Task<string> GetExistingAccessTokenAsync()
        {
            return Task.Run(() => GetExistingAccessToken());
        }

        public string GetAccessToken(TokenType type)
        {
            // Maps each token type to its own stored setting; any value outside the two enum
            // members throws instead of returning null.
            return type switch
            {
                TokenType.Anonymous => Settings.Default.AnonymousAccessToken,
                TokenType.Registered => Settings.Default.RegisteredAccessToken,
                _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
            };
        }

        public Task<string> GetAccessTokenAsync(TokenType type)
        {
            return Task.Run(() => GetAccessToken(type));
        }

        public string GetTermsOfServiceAcceptedId()
        {
            return Settings.Default.TermsOfServiceAcceptedId;
        }

        public Task<string> GetTermsOfServiceAcceptedIdAsync()
        {
            return Task.Run(() => GetTermsOfServiceAcceptedId());
        }

        public void SetAccessToken(string token, TokenType type)
        {
            Check.IsNullOrWhiteSpace(token, nameof(token));

            SetAccessTokenInternal(token, type);
        }

        public Task SetAccessTokenAsync(string token, TokenType type)
        {
            // Validation runs on the calling thread before the write is queued, so the argument
            // check is not deferred into the returned task.
            Check.IsNullOrWhiteSpace(token, nameof(token));

            return Task.Run(() => SetAccessTokenInternal(token, type));
        }

        public void SetTermsOfServiceAcceptedId(string termsOfServiceAcceptedId)
        {
            Check.IsNullOrWhiteSpace(termsOfServiceAcceptedId, nameof(termsOfServiceAcceptedId));

            SetTermsOfServiceAcceptedIdInternal(termsOfServiceAcceptedId);
        }

        public Task SetTermsOfServiceAcceptedIdAsync(string termsOfServiceAcceptedId)
        {
            Check.IsNullOrWhiteSpace(termsOfServiceAcceptedId, nameof(termsOfServiceAcceptedId));

            // Goes through the public setter, so the value is checked a second time inside the
            // task.
            return Task.Run(() => SetTermsOfServiceAcceptedId(termsOfServiceAcceptedId));
        }

        public Task EraseTermsOfServiceAcceptedIdAsync()
        {
            // Calls the internal setter directly, so the empty string bypasses the Check in the
            // public setter; the stored id becomes empty rather than null.
            return Task.Run(() => SetTermsOfServiceAcceptedIdInternal(string.Empty));
        }

        public void EraseAccessToken(TokenType type)
        {
            // Null marks an erased token. IsSignedIn and IsFirstLaunch test with IsNullOrEmpty, so
            // an erased token reads the same as one that was never set. Unlike
            // SetAccessTokenInternal, this path raises no SettingChanged event.
            switch (type)
            {
                case TokenType.Anonymous:
                    Settings.Default.AnonymousAccessToken = null;
                    break;

                case TokenType.Registered:
                    Settings.Default.RegisteredAccessToken = null;
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            Settings.Default.Save();
        }

        public Task EraseAccessTokenAsync(TokenType type)
        {
            return Task.Run(() => EraseAccessToken(type));
        }

        public bool IsSignedIn()
        {
            return !string.IsNullOrEmpty(GetAccessToken(TokenType.Registered));
        }

        public Task<bool> IsSignedInAsync()
        {
            return Task.Run(IsSignedIn);
        }

        public bool IsFirstLaunch()
        {
            // Depends only on the anonymous token, so a stored registered token on its own still
            // counts as a first launch.
            return string.IsNullOrEmpty(GetAccessToken(TokenType.Anonymous));
        }

        public Task<bool> IsFirstLaunchAsync()
        {
            return Task.Run(IsFirstLaunch);
        }

        public Task<string> GetCarrierId()
        {
            return Task.FromResult(Settings.Default.CarrierID);
        }

        public Task SetCarrierId(string carrierId)
        {
            Settings.Default.CarrierID = carrierId;

            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public T GetValue<T>(SettingValueType type)
        {
            return default(T);
        }

        /// <inheritdoc />
        public void SetValue(SettingValueType type, object value)
        {
        }

        /// <summary>
        /// Creates the id lazily: the first call that finds no stored id makes a new GUID string
        /// and saves it, and later calls return that same stored value.
        /// </summary>
        private static string EnsureDeviceIdInternal()
        {
            var deviceId = Settings.Default.DeviceId;
            if (string.IsNullOrEmpty(deviceId))
            {
                deviceId = Guid.NewGuid().ToString();
                Settings.Default.DeviceId = deviceId;
                Settings.Default.Save();
            }

            return deviceId;
        }

        private static void SetTermsOfServiceAcceptedIdInternal(string termsOfServiceAcceptedId)
        {
            Settings.Default.TermsOfServiceAcceptedId = termsOfServiceAcceptedId;
            Settings.Default.Save();
        }

        private void SetAccessTokenInternal(string token, TokenType tokenType)
        {
            switch (tokenType)
            {
                case TokenType.Anonymous:
                    Settings.Default.AnonymousAccessToken = token;
                    break;
                case TokenType.Registered:
                    Settings.Default.RegisteredAccessToken = token;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(tokenType), tokenType, null);
            }

            // The switch above has already thrown for unknown types, so only Anonymous or
            // Registered reach this point, each mapped to its matching SettingValueType. Handlers
            // run before Save, while the new token is already set in Settings.Default.
            SettingChanged?.Invoke(this,
                new SettingChangedEventArgs(tokenType == TokenType.Anonymous
                    ? SettingValueType.AnonymousToken
                    : SettingValueType.RegisteredToken));

            Settings.Default.Save();
        }
    }
}
