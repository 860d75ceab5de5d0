// Stands for mysqldump.exe of the MySQL server bundled under <app dir>\TPMySQL\bin.
// It hands its arguments on to this machine's real mysqldump (MariaDB's client) and returns its exit code.
// Like the Windows client, it connects over TCP (so --port counts) and takes --result-file as a Windows path.
using System;
using System.Diagnostics;
using System.Linq;

namespace MySqlDump
{
    static class Program
    {
        static int Main(string[] args)
        {
            var handedOn = args.Select(a => a.StartsWith("--result-file=") ? a.Replace('\\', '/') : a);
            var p = Process.Start(new ProcessStartInfo
            {
                FileName = "mysqldump",
                Arguments = "--protocol=TCP " + string.Join(" ", handedOn.Select(Quote)),
                UseShellExecute = false
            });
            p.WaitForExit();
            return p.ExitCode;
        }

        static string Quote(string value)
        {
            return "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
