/*
 * Initializes the VPN SDK against a Windows service and a backend, and keeps the connection
 * parameters so the SDK can be initialized again later. The public entry points store or check
 * those parameters and then share one internal routine. That routine first makes sure the service
 * is running, then sends an initialize request, and on success synchronizes settings. Only that
 * full path returns true.
 */
using System;
using System.Threading.Tasks;
using Mystique.Infrastructure.ApplicationInfo;
using NLog;
using UnifiedSDK;
using UnifiedSDK.Core.Model;
using UnifiedSDK.Core.Model.Enums;
using UnifiedSDK.Core.RPC.Vpn;
using Mystique.Infrastructure.MystiqueSettings;

namespace Mystique.Infrastructure.UnifiedSdk
{
    public sealed class UnifiedSdkInitializer : IUnifiedSdkInitializer
    {
        private readonly SDK sdk;
        private readonly ISettingsSynchronizationService settingsSynchronizationService;
        private readonly ISettingsProvider settingsProvider;
        private readonly ILogger logger;

        /// <summary>
        /// Null until InitializeSdkAsync stores it; together with the three fields below, it is
        /// reused on every re-initialization.
        /// </summary>
        private string serviceName;
        private string backendAddress;
        private string appName;
        private string carrierId;

        public UnifiedSdkInitializer(SDK sdk, ISettingsSynchronizationService settingsSynchronizationService, ISettingsProvider settingsProvider, ILogger logger)
        {
            this.sdk = sdk;
            this.settingsSynchronizationService = settingsSynchronizationService;
            this.settingsProvider = settingsProvider;
            this.logger = logger;
        }

        public async Task<bool> InitializeSdkAsync(string serviceName, string carrierId, string backendAddress, string appName)
        {
            this.serviceName = serviceName;
            this.backendAddress = backendAddress;
            this.appName = appName;
            this.carrierId = carrierId;

            return await this.InitializeInternalAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Requires an earlier InitializeSdkAsync call that supplied four non-empty values;
        /// otherwise it throws instead of returning false.
        /// </summary>
        public async Task<bool> ReInitializeSdkAsync()
        {
            if (string.IsNullOrEmpty(this.serviceName)
                || string.IsNullOrEmpty(this.backendAddress)
                || string.IsNullOrEmpty(this.appName)
                || string.IsNullOrEmpty(this.carrierId))
            {
                throw new InvalidOperationException("Unified SDK should be initialized first");
            }

            return await this.InitializeInternalAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Replaces only the carrier and does not check the other stored values, so calling it
        /// before InitializeSdkAsync leaves the service name null. EnsureServiceIsRunning then
        /// fails on that name and this returns false.
        /// </summary>
        public async Task<bool> UpdateCarrierAndReInitializeSdkAsync(string carrierId)
        {
            if (string.IsNullOrEmpty(carrierId))
            {
                throw new InvalidOperationException("The carrier ID can't be empty.");
            }

            this.carrierId = carrierId;

            return await this.InitializeInternalAsync().ConfigureAwait(false);
        }

        private async Task<bool> InitializeInternalAsync()
        {
            if (!ServiceHelper.EnsureServiceIsRunning(this.serviceName))
            {
                this.logger.Error("Initializing VPN service failed, service could not be started.");
                return false;
            }

            // The device id is fetched from settings on every attempt, and the request subscribes
            // to both VPN state and VPN statistics events.
            var request = new InitializeRequest
            {
                BaseUri = this.backendAddress,
                EventMessageFormat = MessageFormat.Json,
                Events = ServiceEvents.VpnState | ServiceEvents.VpnStats,
                DeviceId = this.settingsProvider.EnsureDeviceId(),
                CarrierId = this.carrierId,
                AppVersion = ApplicationInfoHelper.GetVersion(ProductVersion.Major, ProductVersion.Minor, ProductVersion.Build, ProductVersion.Revision)
            };

            try
            {
                var initializeResult = await this.sdk.InitializeAsync(request).ConfigureAwait(false);
                // A non-success result falls through to return false without logging.
                if (initializeResult.Result.Equals(ResponseResult.Success))
                {
                    // Settings are synchronized only after a successful initialize. An
                    // SdkException thrown here is also caught below and reported as a failure,
                    // while other exceptions propagate to the caller.
                    await this.settingsSynchronizationService.SynchronizeAsync().ConfigureAwait(false);
                    return true;
                }
            }
            catch (SdkException e)
            {
                this.logger.Error($"Initializing VPN service failed, service could not be started. Exception: {e.Message}");
                return false;
            }

            return false;
        }
    }
}
