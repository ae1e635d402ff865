/*
 * Provides plugin settings stored in coupon_service_conf.json within the given folder, built on
 * RemoteConfigurationService, which also supplies defaults through GetDefaultConfig. The defaults
 * set the coupon host and message bus connection. They take the sale point, terminal group and
 * terminal ids from the terminal info passed to the constructor.
 */
using System;
using Plugin.App.Models.Client;
using Plugin.Sdk.Models;
using Plugin.Sdk.Services;

namespace Plugin.App.Services
{
    public class PluginConfigurationService : RemoteConfigurationService<PluginConfiguration>
    {
        protected override string ConfigFileName => "coupon_service_conf.json";

        private GeneralTerminalInfo _generalTerminalInfo;

        public PluginConfigurationService(GeneralTerminalInfo generalTerminalInfo, string folder) : base(folder)
        {
            _generalTerminalInfo = generalTerminalInfo;
        }

        protected override PluginConfiguration GetDefaultConfig()
        {
            // The sale point falls back to Guid.Empty when the terminal reports no restaurant
            // department id.
            return new PluginConfiguration
            {
                HostName = "https://refill.coupons.example",
                MessageBusAddress = "refill.coupons.example",
                MessageBusPassword = "<MESSAGE_BUS_PASSWORD>",
                SalePointId = _generalTerminalInfo.RestaurantDepartmentId ?? Guid.Empty,
                TerminalGroupId = _generalTerminalInfo.TerminalsGroupId,
                TerminalId = _generalTerminalInfo.TerminalId,
                MessageBusLogin = "refill",
                MessageBusPort = 5524
            };
        }
    }
}
