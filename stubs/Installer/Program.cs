// Stand-in for ppw's installer, served by the update server's stand-in: it only says that it ran,
// on the console and in a file beside itself (NAME.exe.log).
using System;
using System.IO;

static class Program
{
    static void Main()
    {
        var path = typeof(Program).Assembly.Location;
        Console.WriteLine("installer stand-in ran: " + path);
        File.WriteAllText(path + ".log", "installer stand-in ran");
    }
}
