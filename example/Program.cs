// The host's part: loads the scene, then plays the commands read from standard input.
Player.Restart();
string line;
while (!Player.quit && (line = System.Console.ReadLine()) != null && Player.Run(line))
{
}
