// The start: builds the scene, then reads typed lines until "quit" or the end of input, and quits
// as the player does.
Scene scene = Scene.Start();
string line;
while ((line = System.Console.ReadLine()) != null && line.Trim() != "quit")
{
    string output = scene.Command(line);
    if (output != "")
        System.Console.WriteLine(output.TrimEnd('\n'));
}
scene.Command("quit");
