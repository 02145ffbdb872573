// The host's loop: builds the scene, then runs frames for the commands read from standard input
// until the input ends or the game quits. --mode 0 sets PipeMaker.GAME_MODE as the scene would.
using System;
using UnityEngine;

class Program {

	static void Main(string[] args)
	{
		int at = Array.IndexOf(args, "--mode");
		Scene scene = Scene.build(at >= 0 ? int.Parse(args[at + 1]) : 1);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string output = scene.run(line);
			if (output != null) {
				Console.WriteLine(output);
			}
		}
	}
}
