// Stand-in for BepInEx, the mod loader (a host program, not to be had here): only what Plugin.cs uses.
using System;
using System.Reflection;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BepInPlugin : Attribute
    {
        public BepInPlugin(string guid, string name, string version) => Name = name;

        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class BepInProcess : Attribute
    {
        public BepInProcess(string processName) { }
    }
}

namespace BepInEx.Logging
{
    // Writes each line to the console with its level and source name.
    public class ManualLogSource(string sourceName)
    {
        public void LogInfo(object data) => Write("Info", data);
        public void LogWarning(object data) => Write("Warning", data);
        public void LogError(object data) => Write("Error", data);

        void Write(string level, object data) => Console.WriteLine($"[{level}: {sourceName}] {data}");
    }
}

namespace BepInEx.Unity.IL2CPP
{
    public abstract class BasePlugin
    {
        // As the loader does, the log is named after the plug-in's BepInPlugin name.
        public BepInEx.Logging.ManualLogSource Log { get; }

        protected BasePlugin() => Log = new(GetType().GetCustomAttribute<BepInPlugin>()!.Name);

        public abstract void Load();

        public virtual bool Unload() => false;
    }
}
