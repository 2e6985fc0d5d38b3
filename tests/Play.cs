/*
 * Test harness that drives the player as a separate process. Run writes the prefs to a temp file
 * and hands it to RunFile, which starts player.dll under dotnet with a chosen locale and optional
 * proxy and feeds the commands on standard input. Run then appends a ==prefs marker and the file's
 * final contents, so one string holds both output and saved state. Levels builds completed-level
 * pref lines, while Shown and Count pick results out of the output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>Runs the player as a user would: a prefs file, commands on standard input, what it prints.</summary>
static class Play
{
	public static string Run(string prefs, string commands, string lang = "C.UTF-8", string proxy = null)
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, prefs);
		// RunFile has already waited for exit, so the file read here holds the player's final
		// writes.
		return RunFile(file, commands, lang, proxy) + "==prefs\n" + File.ReadAllText(file);
	}

	public static string RunFile(string file, string commands, string lang, string proxy)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "player.dll"));
		start.ArgumentList.Add(file);
		// LANG is set and LC_ALL removed so the given locale decides the system language. Both
		// proxy variables are cleared so only the proxy argument reaches the player.
		start.Environment["LANG"] = lang;
		start.Environment.Remove("LC_ALL");
		start.Environment.Remove("http_proxy");
		start.Environment.Remove("HTTP_PROXY");
		if (proxy != null)
		{
			start.Environment["HTTP_PROXY"] = proxy;
		}
		using Process p = Process.Start(start);
		// Each "; " becomes a newline, one command per line; closing input then ends the command
		// stream.
		p.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
		p.StandardInput.Close();
		// Reading all output before WaitForExit keeps the child from blocking on a full output
		// pipe.
		string output = p.StandardOutput.ReadToEnd();
		p.WaitForExit();
		return output;
	}

	/// <summary>Completed levels FROM..TO of a theme, as saved prefs.</summary>
	public static string Levels(int theme, int from, int to)
	{
		// For example, Levels(1, 3, 5) gives 1_3=1, 1_4=1 and 1_5=1 as lines. When to is from
		// minus one, the result is empty, and a smaller to throws.
		return string.Concat(Enumerable.Range(from, to - from + 1).Select(l => theme + "_" + l + "=1\n"));
	}

	/// <summary>The nth block that "show NAME" printed.</summary>
	public static string Shown(string output, string name, int nth = 0)
	{
		// A block is the line starting with the name, followed by active=... and any lines
		// indented two spaces, or the line "NAME not found". The index nth starts at 0, and an
		// out-of-range value throws.
		return Regex.Matches(output, "^" + Regex.Escape(name) + " (active=.*\n(  .*\n)*|not found)", RegexOptions.Multiline)[nth].Value;
	}

	public static int Count(string output, string text)
	{
		// Counts literal, non-overlapping occurrences.
		return Regex.Matches(output, Regex.Escape(text)).Count;
	}
}
