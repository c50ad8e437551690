/*
 * Stand-in for CommandLine.Utility.Arguments (not served). A parameter is a token that starts with
 * - or --. Its value follows = or : in the same token, or is the next token when that one does not
 * start with -; a parameter with no value reads as "true". Names ignore case.
 */
using System;
using System.Collections.Generic;

namespace CommandLine.Utility
{
    public class Arguments
    {
        private readonly Dictionary<string, string> parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public Arguments(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                if (!args[i].StartsWith("-"))
                {
                    continue;
                }
                string name = args[i].TrimStart('-');
                string value = "true";
                int separator = name.IndexOfAny(new[] { '=', ':' });
                if (separator >= 0)
                {
                    value = name.Substring(separator + 1);
                    name = name.Substring(0, separator);
                }
                else if (i + 1 < args.Length && !args[i + 1].StartsWith("-"))
                {
                    value = args[++i];
                }
                parameters[name] = value;
            }
        }

        /// <summary>
        /// The parameter's value, or null when it was not given.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string value;
                return parameters.TryGetValue(name, out value) ? value : null;
            }
        }
    }
}
