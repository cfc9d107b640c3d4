// Stand-in for the CKYC registry service, for the SDK's tests and example only.
using System;
using System.Threading;

namespace Stubs.Registry
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: mono Registry.exe <loopback URL prefix, e.g. http://127.0.0.1:8566/> <ApiToken>");
                Environment.Exit(2);
            }
            using (new RegistryServer(args[0], args[1]))
            {
                Console.WriteLine("Stand-in registry service listening on " + args[0]);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
