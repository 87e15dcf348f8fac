// Starts the scene, then runs one typed command a line until the input ends.
using System;

Game game=new Game();
Console.WriteLine(game.Show());
for (string line; (line=Console.ReadLine())!=null;)
	Console.WriteLine("> "+line+"\n"+(game.Do(line) ?? game.Show()));
