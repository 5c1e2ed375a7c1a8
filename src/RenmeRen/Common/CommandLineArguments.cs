using System;
using System.Collections.Generic;
using System.Linq;

namespace RenmeRen.Common
{
    /// <summary>
    /// The tokens of a command line in their order. A token that starts with '/' or '-' is a
    /// switch, written "/name", "/name:value" or "/name=value"; any other token is positional.
    /// </summary>
    public class CommandLineArguments
    {
        private readonly List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

        public CommandLineArguments(string[] args)
        {
            foreach (string arg in args ?? new string[0])
            {
                int separator = arg.Length > 1 && (arg[0] == '/' || arg[0] == '-') ? arg.IndexOfAny(new[] { ':', '=' }, 1) : -1;
                if (separator > 0)
                {
                    parameters.Add(new KeyValuePair<string, string>(arg.Substring(0, separator), arg.Substring(separator + 1)));
                }
                else
                {
                    // A switch without a value reads as empty, a positional token as null.
                    parameters.Add(new KeyValuePair<string, string>(arg, IsSwitch(arg) ? string.Empty : null));
                }
            }
        }

        /// <summary>
        /// The value of the switch, or null when it is absent.
        /// </summary>
        public string this[string name]
        {
            get
            {
                return parameters.Where(p => IsSwitch(p.Key) && string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Select(p => p.Value).FirstOrDefault();
            }
        }

        /// <summary>
        /// The number of positional tokens; switches are read through the indexer.
        /// </summary>
        public int Count
        {
            get { return parameters.Count(p => !IsSwitch(p.Key)); }
        }

        /// <summary>
        /// The positional token at the index, counting positional tokens only.
        /// </summary>
        public KeyValuePair<string, string> GetParameterFromIndex(int index)
        {
            return parameters.Where(p => !IsSwitch(p.Key)).ElementAt(index);
        }

        private static bool IsSwitch(string token)
        {
            return token.Length > 1 && (token[0] == '/' || token[0] == '-');
        }
    }
}
