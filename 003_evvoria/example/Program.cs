/*
 * Builds a Tissue from a cells-per-side count and a radius parsed with the invariant culture, then
 * prints every cell centre and the first-to-last distance. It then prints five Gaussian draws with
 * mean 10 and standard deviation 2, and the state of a new Simulation.
 */
using System;
using System.Globalization;
using evvoria.data;

if (args.Length < 2)
{
    Console.Error.WriteLine("usage: <cellsPerSide> <radius>");
    return 1;
}

var tissue = new Tissue(int.Parse(args[0]), double.Parse(args[1], CultureInfo.InvariantCulture));
Console.WriteLine($"Cells: {tissue.Cells.Count}");
foreach (Cell cell in tissue.Cells)
{
    Console.WriteLine($"  ({cell.Center.X:0.###}, {cell.Center.Y:0.###})");
}
// An empty tissue (0 per side) has no first or last cell, so indexing it would throw.
if (tissue.Cells.Count > 0)
{
    Console.WriteLine($"Distance first to last: {tissue.Cells[0].Center.DistanceTo(tissue.Cells[^1].Center):0.###}");
}

var random = new GaussianRandom { Mean = 10, StdDev = 2 };
for (int i = 0; i < 5; i++)
{
    Console.WriteLine($"Gaussian draw: {random.NextDouble():0.###}");
}

var simulation = new evvoria.Simulation.Simulation();
Console.WriteLine($"Simulation TimeTick: {simulation.TimeTick}, Finished: {simulation.Finished}");
return 0;
