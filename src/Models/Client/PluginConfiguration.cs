/*
 * Shape of coupon_service_conf.json; after the plug-in loads it, TerminalId holds the host
 * terminal's id and SalePointId stays empty, as the test checks.
 */
using System;

namespace Plugin.App.Models.Client
{
    public class PluginConfiguration
    {
        public string HostName { get; set; }

        public string MessageBusAddress { get; set; }

        public string MessageBusLogin { get; set; }

        public string MessageBusPassword { get; set; }

        public int MessageBusPort { get; set; }

        public Guid SalePointId { get; set; }

        public Guid TerminalGroupId { get; set; }

        public Guid TerminalId { get; set; }
    }
}
