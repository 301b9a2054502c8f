// The start: does the engine's part for the game scene. Builds it, runs the frames in real time, feeds the
// keys (from the terminal, or from standard input when it is piped) and prints the picture when it changes.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

static class Program
{
	/// <summary>Up, left, down, right and action, for each colour.</summary>
	static readonly string[] Layouts = { "wasde", "ijklo", "tfghy", "84560" };
	const int Escape = 27, EndOfInput = -1;

	static void Main()
	{
		var keys = new Dictionary<char, (string input, float value)>();
		for (int i = 0; i < Layouts.Length; i++) {
			string colour = GameScene.Colours[i], layout = Layouts[i];
			keys[layout[0]] = (colour + "Vertical", 1);
			keys[layout[1]] = (colour + "Horizontal", -1);
			keys[layout[2]] = (colour + "Vertical", -1);
			keys[layout[3]] = (colour + "Horizontal", 1);
			keys[layout[4]] = (colour + "Action", 0);
		}

		var piped = new ConcurrentQueue<int>();
		if (Console.IsInputRedirected)
			new Thread(() => {
				int c;
				while ((c = Console.In.Read()) >= 0)
					piped.Enqueue(c);
				piped.Enqueue(EndOfInput);
			}) { IsBackground = true }.Start();

		GameScene.Open();
		var clock = Stopwatch.StartNew();
		string last = null;
		for (long frame = 1; ; frame++) {
			// One key a frame; characters that are no key are passed over.
			int key = 0;
			if (Console.IsInputRedirected) {
				while (piped.TryDequeue(out key) && key != EndOfInput && key != Escape && !keys.ContainsKey((char)key)) { }
			} else if (Console.KeyAvailable)
				key = Console.ReadKey(true).KeyChar;
			if (key == Escape || key == EndOfInput)
				return;
			if (keys.TryGetValue((char)key, out var pressed)) {
				if (pressed.value == 0)
					Engine.Press(pressed.input);
				else
					Engine.Axis(pressed.input, pressed.value);
			}

			Engine.Step();
			if (frame % 10 == 0) {
				string picture = Picture.Draw();
				if (picture != last)
					Console.WriteLine(last = picture);
			}
			long wait = frame * 20 - clock.ElapsedMilliseconds;
			if (wait > 0)
				Thread.Sleep((int)wait);
		}
	}
}
