// Stand-in for the UDIN portal: starts Portal on 127.0.0.1 at the port given (default 5095, the address
// 005's clsUdinGeraration.PortalUrl takes when the program's "UdinPortalUrl" setting is absent).

namespace UdinPortal
{
    using System;
    using System.Threading;

    static class Program
    {
        /// <summary>UdinPortal.exe [PORT]. Each document request is printed as it arrives.</summary>
        static int Main(string[] args)
        {
            int port = 5095;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: UdinPortal.exe [PORT]");
                return 2;
            }
            using (var portal = new Portal(port))
            {
                portal.Received += d =>
                {
                    Console.WriteLine($"document request of member {d.MembershipNo}:");
                    foreach (var field in d.Fields)
                        Console.WriteLine($"  {field.Key} = {field.Value}");
                };
                portal.Start();
                Console.WriteLine($"UDIN portal stand-in listening on http://127.0.0.1:{port}/");
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
