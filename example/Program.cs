/*
 * Command-line entry that zips or unzips one file between two paths resolved to absolute form,
 * then prints what ran.
 */
using System;
using System.IO;

namespace backup
{
    public class Program
    {
        public static void Main(string[] args)
        {
            string target = Path.GetFullPath(args[1]);
            string dest = Path.GetFullPath(args[2]);

            // Any other mode unzips.
            if (args[0] == "zip")
            {
                new Zip().zip(target, dest);
            }
            else
            {
                new Zip().Unzip(target, dest);
            }

            Console.WriteLine(args[0] + ": " + target + " -> " + dest);
        }
    }
}
