using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace RenmeRen.Data
{
    /// <summary>
    /// Base of the attributes that describe a class (name, description, group, order), and the
    /// look-ups that read them. Keys of the form "Base.Name.entry" are resource strings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public abstract class MetaAttribute : Attribute
    {
        private static readonly Dictionary<string, ResourceManager> resourceManagers = new Dictionary<string, ResourceManager>();

        public static string Name(Type type)
        {
            return type.GetCustomAttribute<NameAttribute>()?.Text;
        }

        public static string Description(Type type)
        {
            return type.GetCustomAttribute<DescriptionAttribute>()?.Text;
        }

        public static string Group(Type type)
        {
            return type.GetCustomAttribute<GroupAttribute>()?.Group;
        }

        public static int Index(Type type)
        {
            return type.GetCustomAttribute<IndexAttribute>()?.Index ?? 0;
        }

        /// <summary>
        /// No class declares an icon, so there is none to return.
        /// </summary>
        public static Uri Icon(Type type)
        {
            return null;
        }

        /// <summary>
        /// Splits the key at its last dot into the resource base name and the entry, and reads
        /// the entry from this assembly's resources.
        /// </summary>
        public static string GetResourceString(string key)
        {
            int dot = key.LastIndexOf('.');
            string baseName = key.Substring(0, dot);
            lock (resourceManagers)
            {
                if (!resourceManagers.TryGetValue(baseName, out ResourceManager manager))
                {
                    manager = new ResourceManager(baseName, typeof(MetaAttribute).Assembly);
                    resourceManagers.Add(baseName, manager);
                }
                return manager.GetString(key.Substring(dot + 1));
            }
        }
    }

    public class NameAttribute : MetaAttribute
    {
        public NameAttribute(string name, bool isResourceKey)
        {
            Text = isResourceKey ? GetResourceString(name) : name;
        }

        public string Text { get; }
    }

    public class DescriptionAttribute : MetaAttribute
    {
        public DescriptionAttribute(string resourceKey)
        {
            Text = GetResourceString(resourceKey);
        }

        public string Text { get; }
    }

    public class GroupAttribute : MetaAttribute
    {
        public GroupAttribute(string group)
        {
            Group = group;
        }

        public string Group { get; }
    }

    public class IndexAttribute : MetaAttribute
    {
        public IndexAttribute(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }
}
