using System;
using System.IO;
using Plugin.App.Services;
using Plugin.Sdk.Models;
using Xunit;

namespace Plugin.App.Tests
{
    public class PluginConfigurationServiceTests
    {
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        [Fact]
        public void Load_WritesTerminalDefaults_ThenReadsTheFileBack()
        {
            var terminal = new GeneralTerminalInfo { RestaurantDepartmentId = Guid.NewGuid(), TerminalsGroupId = Guid.NewGuid(), TerminalId = Guid.NewGuid() };

            var written = new PluginConfigurationService(terminal, _folder).Load();
            var read = new PluginConfigurationService(new GeneralTerminalInfo(), _folder).Load();

            Assert.True(File.Exists(Path.Combine(_folder, "coupon_service_conf.json")));
            Assert.Equal(terminal.RestaurantDepartmentId, written.SalePointId);
            Assert.Equal(terminal.TerminalsGroupId, read.TerminalGroupId);
            Assert.Equal(terminal.TerminalId, read.TerminalId);
            Assert.Equal(written.HostName, read.HostName);
        }

        [Fact]
        public void Load_TerminalWithoutDepartment_GivesEmptySalePoint()
        {
            var config = new PluginConfigurationService(new GeneralTerminalInfo { TerminalId = Guid.NewGuid() }, _folder).Load();

            Assert.Equal(Guid.Empty, config.SalePointId);
        }
    }
}
