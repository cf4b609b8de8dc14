using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// Runs the game as a person does: the host program, fed lines on standard input, on a save folder
/// of its own; collects what it prints.
/// </summary>
public sealed class HostRun : IDisposable
{
	public static readonly string Root = FindRoot();
	public static readonly string Data = Path.Combine(Root, "data");
	public readonly string Saves = Path.Combine(Path.GetTempPath(), "hearts-test-" + Guid.NewGuid().ToString("N"));
	readonly StringBuilder m_Output = new StringBuilder();
	Process m_Process;

	public HostRun() => Directory.CreateDirectory(Saves);

	public string Output { get { lock (m_Output) return m_Output.ToString(); } }

	/// <summary>Starts the host; with a server address it uses that server instead of starting its own.</summary>
	public HostRun Start(string serverAddress = null)
	{
		lock (m_Output) m_Output.Clear();
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
		{
			WorkingDirectory = Root,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		start.Environment["GAME_SAVE_DIR"] = Saves;
		start.Environment["GAME_FRAME_MS"] = "0";
		if (serverAddress != null) start.Environment["GAME_SERVER_ADDRESS"] = serverAddress;
		m_Process = Process.Start(start);
		m_Process.OutputDataReceived += (_, e) => { if (e.Data != null) lock (m_Output) m_Output.AppendLine(e.Data); };
		m_Process.ErrorDataReceived += (_, e) => { if (e.Data != null) lock (m_Output) m_Output.AppendLine(e.Data); };
		m_Process.BeginOutputReadLine();
		m_Process.BeginErrorReadLine();
		return this;
	}

	public HostRun Send(params string[] lines)
	{
		foreach (var line in lines) m_Process.StandardInput.WriteLine(line);
		m_Process.StandardInput.Flush();
		return this;
	}

	/// <summary>Waits until the output holds the text (after the given position); false on time-out.</summary>
	public bool WaitFor(string text, int seconds = 120, int from = 0)
	{
		var end = DateTime.UtcNow.AddSeconds(seconds);
		while (DateTime.UtcNow < end)
		{
			if (Output.IndexOf(text, from, StringComparison.Ordinal) >= 0) return true;
			if (m_Process.HasExited) return Output.IndexOf(text, from, StringComparison.Ordinal) >= 0;
			Thread.Sleep(50);
		}
		return false;
	}

	/// <summary>Sends the lines, then ends the input and waits for the host to quit; returns all it printed.</summary>
	public string End(params string[] lines)
	{
		Send(lines);
		m_Process.StandardInput.Close();
		if (!m_Process.WaitForExit(180_000))
		{
			m_Process.Kill(true);
			throw new TimeoutException("the host did not end:\n" + Output);
		}
		m_Process.WaitForExit();
		return Output;
	}

	/// <summary>One whole run: boot, the lines, the end of input.</summary>
	public string Run(params string[] lines) => Start().End(lines);

	public void Dispose()
	{
		if (m_Process != null && !m_Process.HasExited) m_Process.Kill(true);
		try { Directory.Delete(Saves, true); } catch (IOException) { }
	}

	/// <summary>A loopback port that nothing listens on now.</summary>
	public static int FreePort()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	static string FindRoot()
	{
		for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			if (File.Exists(Path.Combine(dir.FullName, "Game.csproj")))
				return dir.FullName;
		throw new DirectoryNotFoundException("Game.csproj");
	}
}
