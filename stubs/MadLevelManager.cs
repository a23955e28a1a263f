// Stand-in for Mad Level Manager (MadLevelManager): the level list comes from Levels.txt, shipped
// with the game beside the program (one level a line: name, type, group; level names are scene
// names); levels load through the engine; the level profile is saved through ES2.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace MadLevelManager
{
    public static class MadLevelConfiguration
    {
        public class Level
        {
            public string name;
            public MadLevel.Type type;
            public string group;
        }

        static List<Level> levels;

        public static List<Level> Levels => levels ??= File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Levels.txt"))
            .Where(line => line.Trim().Length > 0)
            .Select(line => line.Split('\t'))
            .Select(f => new Level { name = f[0], type = Enum.Parse<MadLevel.Type>(f[1]), group = f.Length > 2 ? f[2] : "" })
            .ToList();
    }

    public static class MadLevel
    {
        public enum Type { Other, Level, Extra }

        public static string currentLevelName => Application.loadedLevelName;
        public static string currentGroupName =>
            MadLevelConfiguration.Levels.FirstOrDefault(l => l.name == currentLevelName)?.group ?? "";

        public static void LoadLevelByName(string levelName) => Application.LoadLevel(levelName);
        public static void LoadLevelByNameAsync(string levelName) => Application.LoadLevelAsync(levelName);

        /// <summary>The game level after the current one in its group, or null after the last.</summary>
        public static string GetNextLevelName()
        {
            var group = GetAllLevelNames(Type.Level, currentGroupName);
            int i = Array.IndexOf(group, currentLevelName);
            return i >= 0 && i + 1 < group.Length ? group[i + 1] : null;
        }

        public static string[] GetAllLevelNames(Type type, string group) =>
            MadLevelConfiguration.Levels.Where(l => l.type == type && l.group == group).Select(l => l.name).ToArray();
    }

    public static class MadLevelProfile
    {
        static string Key(string level, string property) => "MadLevel_" + level + "_" + property;

        public static void SetLevelBoolean(string levelName, string property, bool value) => ES2.Save(value, Key(levelName, property));
        public static bool GetLevelBoolean(string levelName, string property) =>
            ES2.Exists(Key(levelName, property)) && ES2.Load<bool>(Key(levelName, property));
        public static void SetLevelString(string levelName, string property, string value) => ES2.Save(value, Key(levelName, property));
        public static void SetCompleted(string levelName, bool completed) => SetLevelBoolean(levelName, "completed", completed);
        public static bool IsCompleted(string levelName) => GetLevelBoolean(levelName, "completed");
    }

    public class MadLevelQuery
    {
        string group;
        MadLevel.Type? type;
        string[] properties = new string[0];

        public MadLevelQuery ForGroup(string groupName) { group = groupName; return this; }
        public MadLevelQuery OfLevelType(MadLevel.Type levelType) { type = levelType; return this; }
        public MadLevelQuery SelectProperty(params string[] propertyNames) { properties = propertyNames; return this; }

        List<string> Names() => MadLevelConfiguration.Levels
            .Where(l => (group == null || l.group == group) && (type == null || l.type == type)).Select(l => l.name).ToList();

        public int CountLevels() => Names().Count;
        /// <summary>The first level is open; every other one once the level before it is completed.</summary>
        public int CountUnlocked()
        {
            var names = Names();
            return names.Where((name, i) => i == 0 || MadLevelProfile.IsCompleted(names[i - 1])).Count();
        }
        public int CountProperties() => Names().Count * properties.Length;
        public int CountEnabled() => Names().Sum(level => properties.Count(p => MadLevelProfile.GetLevelBoolean(level, p)));
    }

    public class MadLevelIcon : MonoBehaviour
    {
        public MadLevelConfiguration.Level level;
    }
}
