// Stand-in for Easy Save 2: ES2 (the static save/load calls). Written from the project's callers; not Easy Save's code.
//
// Paths are "file?tag=name" (a path without a tag means the whole file). Relative files live under
// UnityEngine.Application.persistentDataPath. One file holds many tags: it is a JSON object whose
// keys are the tags and whose values are what an ES2Writer wrote for each (see ES2Writer).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class ES2
{
    /// <summary>Saves a value under the path's tag (replacing the file's content when there is no tag).</summary>
    public static void Save<T>(T param, string identifier)
    {
        ES2Path path = ES2Path.Parse(identifier);
        var values = new JArray();
        using (var writer = new ES2Writer(values))
            writer.Write<T>(param);
        JObject file = path.Tag == null ? new JObject() : (ReadFile(path.File) ?? new JObject());
        file[path.Tag ?? ""] = values[0];
        WriteFile(path.File, file);
    }

    /// <summary>Loads the value saved under the path's tag into an existing object, through its ES2Type.</summary>
    public static void Load<T>(string identifier, T c) where T : class
    {
        if (c == null)
            throw new ArgumentNullException("c");
        using (ES2Reader reader = OpenTag(identifier))
            reader.ReadInto(c);
    }

    /// <summary>True when the file exists (and, when the path has a tag, the file holds that tag).</summary>
    public static bool Exists(string identifier)
    {
        ES2Path path = ES2Path.Parse(identifier);
        if (!File.Exists(path.File))
            return false;
        if (path.Tag == null)
            return true;
        JObject file = ReadFile(path.File);
        return file != null && file.Property(path.Tag) != null;
    }

    /// <summary>Deletes the file, or only the tag when the path has one.</summary>
    public static void Delete(string identifier)
    {
        ES2Path path = ES2Path.Parse(identifier);
        if (!File.Exists(path.File))
            return;
        if (path.Tag == null)
        {
            File.Delete(path.File);
            return;
        }
        JObject file = ReadFile(path.File);
        if (file != null && file.Remove(path.Tag))
            WriteFile(path.File, file);
    }

    static ES2Reader OpenTag(string identifier)
    {
        ES2Path path = ES2Path.Parse(identifier);
        if (!File.Exists(path.File))
            throw new FileNotFoundException("ES2: the file " + path.File + " does not exist.", path.File);
        JObject file = ReadFile(path.File);
        JToken value;
        if (file == null || !file.TryGetValue(path.Tag ?? "", out value))
            throw new KeyNotFoundException("ES2: the file " + path.File + " has no tag '" + (path.Tag ?? "") + "'.");
        return new ES2Reader(new JArray(value));
    }

    static JObject ReadFile(string file)
    {
        if (!File.Exists(file))
            return null;
        string text = File.ReadAllText(file);
        if (string.IsNullOrWhiteSpace(text))
            return new JObject();
        return JObject.Parse(text);
    }

    static void WriteFile(string file, JObject content)
    {
        string folder = Path.GetDirectoryName(file);
        if (!string.IsNullOrEmpty(folder))
            Directory.CreateDirectory(folder);
        string temp = file + ".tmp";
        File.WriteAllText(temp, content.ToString(Formatting.Indented));
        File.Move(temp, file, true);
    }

    /// <summary>A "file?tag=name&amp;..." path: the full file path and the tag (null when none).</summary>
    struct ES2Path
    {
        public string File;
        public string Tag;

        public static ES2Path Parse(string identifier)
        {
            if (string.IsNullOrEmpty(identifier))
                throw new ArgumentException("ES2: empty path.");
            string file = identifier;
            string tag = null;
            int q = identifier.IndexOf('?');
            if (q >= 0)
            {
                file = identifier.Substring(0, q);
                foreach (string part in identifier.Substring(q + 1).Split('&'))
                {
                    int eq = part.IndexOf('=');
                    string key = eq >= 0 ? part.Substring(0, eq) : part;
                    if (key.Trim().ToLowerInvariant() == "tag")
                        tag = Uri.UnescapeDataString(eq >= 0 ? part.Substring(eq + 1) : "");
                }
            }
            if (string.IsNullOrEmpty(file))
                throw new ArgumentException("ES2: no file in the path '" + identifier + "'.");
            if (!Path.IsPathRooted(file))
                file = Path.Combine(Application.persistentDataPath, file);
            return new ES2Path { File = Path.GetFullPath(file), Tag = tag };
        }
    }
}
