/*
 * Supplies fixed build-time settings through IGeneralConstantsService: release metadata, the
 * connection interval, the license module id and component credentials, each returned as a
 * constant expression.
 */
using System;
using Plugin.Sdk.Interfaces;

namespace Plugin.App.Services
{
    public class GeneralConstantsService : IGeneralConstantsService
    {
        public const int PluginLicense = 21016318;
        public const string Version = "0.1.1.19";
        public string SentryDsn => "https://<SENTRY_KEY>@sentry.coupons.example/74";

        public string ReleaseType => "official";

        public int ConectionInterval => 60;

        /// <summary>
        /// Returns the PluginLicense constant, so the license id is defined in one place.
        /// </summary>
        public int PluginLicenseModuleId => PluginLicense;

        public string IikoUserPin => "<USER_PIN>";

        public string ReleaseVersion => Version;

        public string ComponentKey => "iiko-braleria-refill-coffee";

        public string ComponentToken => "<COMPONENT_TOKEN>";

        public bool MqConnection => true;
    }
}
