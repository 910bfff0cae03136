/*
 * Reads and writes one object as JSON text in a file, using Unity's JsonUtility.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class Serializer {
    /// <summary>
    /// Returns null when the file is missing, or when reading or parsing throws; the exception
    /// message goes to the log, so callers treat null as "no save".
    /// </summary>
    public static T Load<T>(string filename) where T : class {
        if (File.Exists(filename))
        {
            try
            {
                string json = File.ReadAllText(filename);
                  
                return JsonUtility.FromJson<T>(json);
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }


        return null;
    }

    /// <summary>
    /// Overwrites the whole file on each call; exceptions from writing are not caught here.
    /// </summary>
    public static void Save<T>(string filename, T data) where T : class {
        File.WriteAllText(filename, JsonUtility.ToJson(data));
    }
}
