// The start: plays the engine's part, then reads typed commands from standard input.
Garden.Launch();
string line;
while ((line = System.Console.ReadLine()) != null)
{
	Session.Run(line);
}
