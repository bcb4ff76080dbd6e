/*
 * Keeps program settings as string key/value pairs in config.json beside the executable, shared
 * through the one instance that GetInstance creates on first use. The file is read only once, when
 * that instance is made. Every SetValue rewrites the whole file, so the file always matches the
 * in-memory map.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace BravaRix.Class
{
    /// <summary>
    /// 程序设置，保存在程序目录的 config.json
    /// </summary>
    public class ConfigTools
    {
        private static ConfigTools instance;

        private string configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.json");
        private Dictionary<string, string> values = new Dictionary<string, string>();

        private ConfigTools()
        {
            // With no file yet, values stays the empty dictionary, so every key reads as empty.
            if (File.Exists(configPath))
            {
                values = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(configPath));
            }
        }

        public static ConfigTools GetInstance()
        {
            if (instance == null)
            {
                instance = new ConfigTools();
            }
            return instance;
        }

        public string GetValue(string key)
        {
            lock (values)
            {
                string value;
                // A missing key returns the empty string rather than null.
                return values.TryGetValue(key, out value) ? value : "";
            }
        }

        public void SetValue(string key, string value)
        {
            lock (values)
            {
                values[key] = value;
                File.WriteAllText(configPath, JsonConvert.SerializeObject(values, Formatting.Indented));
            }
        }
    }
}
