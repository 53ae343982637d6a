/*
 * Looks up display texts by key in a key=value file under the assets root. The file is loaded on
 * the first Get and kept for the rest of the process. Unknown or null keys come back unchanged, so
 * a missing file shows the raw keys.
 */
using System.Collections.Generic;
using System.IO;

public static class Localization
{
    private const string FILE_TEXTS = "localization.txt";

    private static Dictionary<string, string> texts;

    public static string Get(string key)
    {
        if (texts == null)
        {
            LoadTexts();
        }

        string value;
        if (key != null && texts.TryGetValue(key, out value))
        {
            return value;
        }
        return key;
    }

    private static void LoadTexts()
    {
        texts = new Dictionary<string, string>();
        string path = Path.Combine(UnityEngine.Engine.AssetsRoot, "texts", FILE_TEXTS);
        if (!File.Exists(path))
        {
            return;
        }

        foreach (string line in File.ReadAllLines(path))
        {
            int indexSeparator = line.IndexOf('=');
            // Lines without '=', or that start with it, are skipped. A later duplicate key
            // overwrites an earlier one, and an escaped \n becomes a newline.
            if (indexSeparator <= 0)
            {
                continue;
            }
            string key = line.Substring(0, indexSeparator).Trim();
            texts[key] = line.Substring(indexSeparator + 1).Replace("\\n", "\n");
        }
    }
}
