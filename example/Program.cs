// The start: builds one level's scene and plays it from the player's touches, one per line on
// standard input (see README).
using System;

public static class Program
{
    public static void Main()
    {
        Level.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Level.Play(line);
        }
    }
}
