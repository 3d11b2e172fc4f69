// Stand-in for the cloud-save service (what SaveGame calls): keeps one saved player, a record of
// named values, in cloudsave.json beside PlayerPrefs.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace CloudSave
{
    public static class Cloud
    {
        private static string FilePath => Path.Combine(Application.persistentDataPath, "cloudsave.json");

        /// <summary>Replaces the saved player with this record.</summary>
        public static void Save(Dictionary<string, string> record)
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(record));
            Debug.Log("[CloudSave] saved " + string.Join(", ", record));
        }
    }
}
