/*
 * Stand-in for the reader program that the bookshelf starts (the StartApp setting, nordenia.exe).
 * The real reader is another program and is not here: this one only appends the path it is asked
 * to open, one a line, to opened.txt beside itself, and ends.
 */
using System;
using System.IO;

namespace prireVan.Reader
{
    static class Program
    {
        static void Main(string[] args)
        {
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "opened.txt");
            File.AppendAllText(log, string.Join(" ", args) + Environment.NewLine);
        }
    }
}
