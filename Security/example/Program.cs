// Example start for Security: the encryption library's user name and licence key, then one or
// more user names; prints each user's registration key.
using System;
using Security;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.Error.WriteLine("usage: KeyGen.exe <library user name> <library licence key> <user name>...");
            return 1;
        }
        var generator = new KeyGenerator(args[0], args[1]);
        for (int n = 2; n < args.Length; n++)
            Console.WriteLine(args[n] + ": " + generator.Generate(args[n]));
        return 0;
    }
}
