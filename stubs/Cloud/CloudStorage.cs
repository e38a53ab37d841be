// Stand-in for the cloud save service: files in a folder on this machine, at the path in the
// environment variable SOCCER_CLOUD (default "cloud" in the working folder).
using System;
using System.IO;

public static class CloudStorage
{
    public static string Folder
    {
        get { return Environment.GetEnvironmentVariable("SOCCER_CLOUD") ?? "cloud"; }
    }

    public static void Upload(string name, string data, Action<bool> onDone)
    {
        Directory.CreateDirectory(Folder);
        File.WriteAllText(Path.Combine(Folder, name), data);
        UnityEngine.Debug.Log("Cloud: uploaded " + name);
        if (onDone != null) onDone(true);
    }

    /// <summary>Hands on the data, or null when nothing is stored under that name.</summary>
    public static void Download(string name, Action<string> onDone)
    {
        string file = Path.Combine(Folder, name);
        string data = File.Exists(file) ? File.ReadAllText(file) : null;
        UnityEngine.Debug.Log(data != null ? "Cloud: downloaded " + name : "Cloud: no " + name);
        onDone(data);
    }
}
