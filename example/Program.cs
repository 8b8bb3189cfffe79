// Starts the game: builds the scene, then takes the player's input a line at a time and prints what the
// player sees and hears after each.
using System;

var scene = new Scene();
scene.Frame();
scene.Print();
// Stops at end of input or once the game quits, checked before each read.
for (string line; !scene.quit && (line = Console.ReadLine()) != null;)
{
    if (scene.Do(line))
    {
        scene.Print();
    }
    else
    {
        Console.WriteLine("? wait SECONDS | press OBJECT | release | mouse X Y | key Escape | button NAME");
    }
}
Console.WriteLine(scene.quit ? "quit" : "end of input");
