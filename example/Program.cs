using System;

// The example host: loads the scene, then plays the commands typed on standard input, one a line.
GameScene.Load();
var host = new Host(Console.Out);
string line;
while ((line = Console.ReadLine()) != null)
{
    host.Run(line);
}
