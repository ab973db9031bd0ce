/*
 * Turns each line that matches NAME=value into a dictionary entry whose name is compared without
 * regard to case; a later line for the same name replaces the earlier one, and any other line is
 * skipped.
 */
using Ice.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Ice.Core.Components
{
    /// <summary>
    /// Implementation of ICobolConfigReader that reads the NAME=value lines of the cobol config file
    /// </summary>
    public class CobolConfigReader : ICobolConfigReader
    {
        /// <summary>
        /// Example: CORPO_HOME=C:\menus matches, but X1=a does not, because names allow only
        /// letters, hyphens and underscores directly before the equals sign.
        /// </summary>
        private static readonly Regex ConfiguredValueRegex = new Regex("^(?<name>[-A-Za-z_]+)=(?<value>.*)$", RegexOptions.Compiled);

        public IDictionary<string, string> ReadConfiguration(string configPath)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var line in File.ReadLines(configPath))
            {
                var match = ConfiguredValueRegex.Match(line);
                if (match.Success)
                {
                    values[match.Groups["name"].Value] = match.Groups["value"].Value;
                }
            }
            return values;
        }
    }
}
