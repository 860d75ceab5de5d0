// Stand-in for the local WhatsApp gateway program (wapro-api-win.exe): starts Gateway on
// 127.0.0.1 at the port given as the first argument.

namespace WhatsAppGateway
{
    using System;
    using System.Threading;

    static class Program
    {
        /// <summary>
        /// WhatsAppGateway.exe PORT [LINKED-NUMBER]. Without a linked number the gateway starts
        /// disconnected and shows a QR code on /qrcode/. Lines on standard input:
        /// "link NUMBER" (a phone scans the code), "receive NUMBER TEXT" (a contact writes).
        /// </summary>
        static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: WhatsAppGateway.exe PORT [LINKED-NUMBER]");
                return 2;
            }
            using (var gateway = new Gateway(port))
            {
                gateway.Start();
                if (args.Length > 1)
                    gateway.Link(args[1]);
                Console.WriteLine($"WhatsApp gateway stand-in listening on http://127.0.0.1:{port} (token {gateway.Token})");
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    string[] words = line.Trim().Split(new[] { ' ' }, 3);
                    try
                    {
                        if (words[0] == "link" && words.Length > 1)
                            gateway.Link(words[1]);
                        else if (words[0] == "receive" && words.Length > 2)
                            gateway.Receive(words[1], words[2]);
                        else if (words[0] != "")
                            Console.WriteLine("commands: link NUMBER | receive NUMBER TEXT");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
                // Standard input closed (started in the background): keep serving until killed.
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
