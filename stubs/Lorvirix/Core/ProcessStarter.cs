// Stand-in for the maker's framework (Lorvirix): starting a program again with arguments.
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Lorvirix
{
    internal static class ProcessStarter
    {
        public static bool IsMono
        {
            get { return Type.GetType("Mono.Runtime") != null; }
        }

        /// <summary>
        /// Starts the program with the arguments and does not wait. Elevated asks Windows for
        /// administrator rights; under Mono the program runs through the mono launcher.
        /// </summary>
        public static Process Start(string executablePath, string[] args, bool elevated)
        {
            Guard.DenyNullOrEmpty(executablePath, "executablePath");

            string arguments = string.Join(" ", (args ?? new string[0]).Select(Quote));
            ProcessStartInfo startInfo;
            if (IsMono)
            {
                startInfo = new ProcessStartInfo("mono", Quote(executablePath) + " " + arguments);
                startInfo.UseShellExecute = false;
            }
            else
            {
                startInfo = new ProcessStartInfo(executablePath, arguments);
                startInfo.UseShellExecute = true;
                if (elevated)
                    startInfo.Verb = "runas";
            }
            return Process.Start(startInfo);
        }

        /// <summary>
        /// Quotes an argument so that the started program receives it unchanged: one holding
        /// white space, quotes or backslashes (which Mono reads as escapes) is enclosed in quotes,
        /// with its quotes escaped.
        /// </summary>
        private static string Quote(string argument)
        {
            if (string.IsNullOrEmpty(argument))
                return "\"\"";
            if (!argument.Any(c => char.IsWhiteSpace(c) || c == '"' || c == '\\'))
                return argument;

            var builder = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in argument)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                // Backslashes before a quote are doubled, and the quote is escaped.
                builder.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                builder.Append(c);
                backslashes = 0;
            }
            builder.Append('\\', backslashes * 2);
            builder.Append('"');
            return builder.ToString();
        }
    }
}
