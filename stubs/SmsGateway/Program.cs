// Stand-in for the bulk-SMS web gateway: starts Gateway on 127.0.0.1 at the port given as the first argument.

namespace SmsGateway
{
    using System;
    using System.Threading;

    static class Program
    {
        /// <summary>
        /// SmsGateway.exe PORT [USER-ID PASSWORD [BALANCE]]. BulkSMS's host name setting is then
        /// "127.0.0.1:PORT". Lines on standard input: "balance" and "sent" show the account.
        /// </summary>
        static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: SmsGateway.exe PORT [USER-ID PASSWORD [BALANCE]]");
                return 2;
            }
            string userID = args.Length > 1 ? args[1] : "demo";
            string password = args.Length > 2 ? args[2] : "demo";
            int balance = args.Length > 3 ? int.Parse(args[3]) : 1000;
            using (var gateway = new Gateway(port, userID, password, balance))
            {
                gateway.Start();
                Console.WriteLine($"SMS gateway stand-in listening on http://127.0.0.1:{port} (user {userID}, balance {balance})");
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    if (line.Trim() == "balance")
                        Console.WriteLine(gateway.Balance);
                    else if (line.Trim() == "sent")
                        foreach (var s in gateway.Received)
                            Console.WriteLine($"{s.ScheduleAt} [{s.SenderID}/{s.TemplateID}] {string.Join(",", s.PhoneNos)}: {s.Text}");
                    else if (line.Trim() != "")
                        Console.WriteLine("commands: balance | sent");
                }
                // Standard input closed (started in the background): keep serving until killed.
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
