// Stand-in for Calrevel.Common.Config, the maker's settings reader: reads <iniName>.ini in the
// program's base directory with Microsoft.Extensions.Configuration.Ini.
using System;
using System.IO;
using Microsoft.Extensions.Configuration;

namespace Calrevel.Common
{
    public static class Config
    {
        /// <summary>
        /// Gives defaultValue when the file, the section or the key is missing.
        /// </summary>
        public static string GetIniSetting(string iniName, string section, string key, string defaultValue)
        {
            IConfiguration ini = new ConfigurationBuilder()
                .AddIniFile(Path.Combine(AppContext.BaseDirectory, iniName + ".ini"), optional: true)
                .Build();
            return ini[section + ":" + key] ?? defaultValue;
        }
    }
}
