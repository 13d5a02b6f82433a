using System;

// Starts SCENE (Menu by default), with CONTROLLER on the player in Play, then plays one typed line a
// frame until the input ends or the game quits.
var game = new Game(args.Length > 0 ? args[0] : "Menu", args.Length > 1 ? args[1] : null);
Console.Write(game.Screen());
string line;
while (!game.Quit && (line = Console.ReadLine()) != null)
{
    try { Console.Write(game.Line(line)); }
    catch (Exception e) { Console.WriteLine("? " + (e.InnerException ?? e).Message); }
}
