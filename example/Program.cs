// The start: builds the scene, then reads one command a line from standard input until it ends.
using System;

GameScene scene = new GameScene();
Console.WriteLine("scene built; " + GameScene.Help);
string line;
while ((line = Console.ReadLine()) != null)
{
    scene.Command(line);
}
