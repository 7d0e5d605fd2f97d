/*
 * Reads the English resource once, when Instance is first used, into a dictionary, and looks
 * strings up by key.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// English strings from Resources/English.txt, one key=value a line.
/// </summary>
public class LocalizationManager
{
    private readonly Dictionary<string, string> strings = new Dictionary<string, string>();

    public static LocalizationManager Instance { get; private set; } = new LocalizationManager();

    private LocalizationManager()
    {
        foreach (string line in Resources.Load<TextAsset>("English").text.Split('\n'))
        {
            int separator = line.IndexOf('=');
            // Lines with no '=', or with '=' first, are skipped; a repeated key keeps its last
            // value, and trimming also drops a trailing '\r'.
            if (separator > 0)
            {
                this.strings[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
            }
        }
    }

    public string Get(string key)
    {
        string value;
        // A missing key is returned as itself, e.g. "quest.Inbox.name" when the file lacks it.
        return this.strings.TryGetValue(key, out value) ? value : key;
    }
}
