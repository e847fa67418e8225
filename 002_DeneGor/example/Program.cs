/*
 * Writes a fixed 2-by-3 matrix to the named file, using the separator if one is given, then prints
 * the file.
 */
using System;
using System.IO;
using DeneGor;

if (args.Length < 1)
{
    Console.Error.WriteLine("usage: <file> [separator]");
    return 1;
}

var matrix = new double[,] { { 1, 2, 3 }, { 4.5, 5, 6 } };
if (args.Length > 1) matrix.PrintMatrixToFile(args[0], args[1]);
else matrix.PrintMatrixToFile(args[0]);

Console.Write(File.ReadAllText(args[0]));
return 0;
