// Stand-in for the plug-in maker's SDK: a configuration kept as JSON in the plug-in's folder.
using System.IO;
using Newtonsoft.Json;
using Plugin.Sdk.Extensions;

namespace Plugin.Sdk.Services
{
    public abstract class RemoteConfigurationService<T>
    {
        private readonly string _folder;

        protected RemoteConfigurationService(string folder)
        {
            _folder = folder;
        }

        protected abstract string ConfigFileName { get; }

        protected abstract T GetDefaultConfig();

        public T Load()
        {
            var path = Path.Combine(_folder, ConfigFileName);
            if (File.Exists(path)) return File.ReadAllText(path).GetObjectFromJson<T>();

            var config = GetDefaultConfig();
            File.WriteAllText(path, config.ToJson(Formatting.Indented));
            return config;
        }
    }
}
