// Stand-in for the product's program encrypt.exe, which is not part of this code: it loads the
// record that ShellMenu saved for it and prints the action and each file.
using System;
using ShellMenuData;

static class Program
{
    static void Main()
    {
        ShellMenuDataRec rec = null;
        ShellMenuDataManager.Load(ref rec);
        if (rec == null)
        {
            Console.WriteLine("encrypt.exe: no record was there.");
            return;
        }
        Console.WriteLine("encrypt.exe: " + rec.Action);
        foreach (string file in rec.InputFiles)
            Console.WriteLine("  " + file);
    }
}
