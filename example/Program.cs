using System;

// Starts the start screen and reads commands from standard input, one a line (see README.md).
public class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            string output = Host.Run(line);
            if (output == null)
            {
                break;
            }
            Console.Write(output);
        }
    }
}
