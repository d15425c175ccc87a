/*
 * Starts the built example as a child dotnet process with the given arguments, feeds it the
 * commands with each semicolon turned into a newline, and returns its standard output; a nonzero
 * exit code becomes an exception carrying stderr and stdout.
 */
using System;
using System.Diagnostics;
using System.IO;

/// <summary>Runs the example program as a user would: a scene, settings and typed commands; returns what it printed.</summary>
public static class Example
{
	public static string Run(string args, string commands, string prefsFile = null, string storeUrl = null)
	{
		var psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll") + " " + args)
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
		};
		// Without a prefs file each run gets a fresh temp file, so settings carry over only when a
		// caller passes the same file twice.
		psi.Environment["PREFS_FILE"] = prefsFile ?? Path.GetTempFileName();
		psi.Environment["STORE_URL"] = storeUrl ?? "";
		using (Process p = Process.Start(psi))
		{
			p.StandardInput.Write(commands.Replace(";", "\n"));
			p.StandardInput.Close();
			// Stderr is drained asynchronously while stdout is read to the end, so neither pipe
			// can fill and block the child.
			var err = p.StandardError.ReadToEndAsync();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			if (p.ExitCode != 0) throw new Exception("example exited " + p.ExitCode + ": " + err.Result + output);
			return output;
		}
	}
}
