// The start: does Unity's part and no more. It points the data folder and the server setting at this
// machine, starts the game-server stand-in, runs the [RuntimeInitializeOnLoadMethod] methods, loads the
// first scene from data/ and runs the player loop. Standard input stands for the player's hands:
// a line is typed into the focused input field and submitted; the host words are listed in the README.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using GameServerStandIn;
using LanvaTia.App.Core;
using LanvaTia.Console;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	/// <summary>
	/// The scene EngineHost.Start loads first.
	/// </summary>
	const string FirstScene = "Boot";
	/// <summary>
	/// The number of frames a command waits for its widget. At the 60 frames per second that /wait
	/// assumes, this is about 10 seconds of game time.
	/// </summary>
	const int WaitFrames = 600;
	/// <summary>
	/// 7200 frames. At the default 16 ms sleep per frame, that is about 115 seconds of sleeping
	/// before input is read if no context ever appears.
	/// </summary>
	const int BootFrames = 60 * 120;

	static int Main(string[] args)
	{
		// If no project root is found, FindRoot throws here, before any server is started.
		string root = FindRoot();
		string data = Path.Combine(root, "data");
		// Only an unset variable falls back to .save under the root; a set value is used as it is.
		string saves = Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? Path.Combine(root, ".save");
		Directory.CreateDirectory(saves);

		string server = Environment.GetEnvironmentVariable("GAME_SERVER_ADDRESS");
		if (string.IsNullOrEmpty(server))
			server = GameServer.Start(data);
		ServerAddress.Value = server;
		// The watcher starts before the first frame. The Uri constructor throws on an address it
		// cannot parse.
		WatchServer(new Uri(server));

		// The folders are set before Start, so the first scene is loaded with them in place.
		EngineHost.SetFolders(data, saves);
		// Remembers the last Unity log's text, and its stack followed by its text, so PrintConsole
		// can skip a console message equal to either.
		Application.logMessageReceived += (message, stack, type) => { s_LastUnityLog = message; s_LastUnityStack = stack + message; };
		EngineHost.Start(FirstScene, typeof(AppHub).Assembly);

		// A background thread feeds stdin lines into this queue. At end of input it calls
		// CompleteAdding, which lets the main loop end once the queue is drained.
		var lines = new BlockingCollection<string>();
		new Thread(() =>
		{
			string line;
			while ((line = Console.In.ReadLine()) != null) lines.Add(line);
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();

		// The value is milliseconds slept per frame; it is 16 when unset or not a number. Zero or
		// less means no sleep, because Frame checks for a value above 0.
		int frameMs = int.TryParse(Environment.GetEnvironmentVariable("GAME_FRAME_MS"), out int ms) ? ms : 16;
		// A person starts typing once the first context is on screen.
		for (int frame = 0; frame < BootFrames && s_Context == null && !EngineHost.HasQuit; frame++)
			Frame(frameMs);
		// At most one input line runs per frame, so each command sees at least one stepped frame
		// after the one before.
		while (!EngineHost.HasQuit)
		{
			// TryTake does not block, so frames keep running while nothing is typed. IsCompleted
			// turns true only once adding has ended and the queue is empty, so every line read is
			// run before stopping.
			if (lines.TryTake(out string line))
			{
				// Input is dispatched from the player loop in Unity, which logs what a handler throws.
				try { if (!Do(line.Trim())) break; }
				catch (Exception e) { Debug.LogException(e); }
			}
			else if (lines.IsCompleted)
				break;
			// A frame is stepped whether or not a line was taken.
			Frame(frameMs);
		}
		// /quit and end of input both reach this point. The engine is quit unless the game already
		// quit, and then the server is stopped.
		if (!EngineHost.HasQuit) EngineHost.Quit();
		GameServer.Stop();
		return 0;
	}

	/// <summary>
	/// s_Context is the last context printed. It stays null until the first one appears, which is
	/// what ends the boot wait.
	/// </summary>
	static string s_Context, s_LastUnityLog, s_LastUnityStack;

	/// <summary>
	/// Written by the watcher thread and read by Frame on the main thread. It starts true, so
	/// frames before the first probe report the server as reachable.
	/// </summary>
	static volatile bool s_ServerAnswers = true;

	/// <summary>The device is online while the game's server answers (Application.internetReachability follows it).</summary>
	static void WatchServer(Uri server) => new Thread(() =>
	{
		// Each pass opens a fresh TCP connection. Success marks the server as answering, and a
		// SocketException marks it as not answering. The sleep sits in the loop's step, so the
		// first probe happens at once.
		for (; ; Thread.Sleep(500))
			try { using var client = new System.Net.Sockets.TcpClient(server.Host, server.Port); s_ServerAnswers = true; }
			catch (System.Net.Sockets.SocketException) { s_ServerAnswers = false; }
	}) { IsBackground = true }.Start();

	static void Frame(int frameMs)
	{
		// Reachability is refreshed every frame from the latest probe.
		Application.internetReachability = s_ServerAnswers ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		EngineHost.Step();
		// Watch runs after Step, so it sees the state that frame produced.
		Watch();
		if (frameMs > 0) Thread.Sleep(frameMs);
	}

	/// <summary>Prints the console's own messages and each context the game reaches.</summary>
	static void Watch()
	{
		// PrintConsole is checked for on every frame and added only if it is missing, so it is
		// attached once and added again if the handler list was reset.
		var handler = DebugConsole.CustomMessageHandling;
		if (handler == null || !handler.GetInvocationList().Contains((DebugConsole.MessageFormattingDelegate)PrintConsole))
			DebugConsole.CustomMessageHandling += PrintConsole;
		// A context is printed only once AppHub has a current screen, and only when its name
		// differs from the last one printed.
		string context = UnityEngine.Object.FindObjectOfType<AppHub>()?.currentApplicationScreenData?.contextName;
		if (context != null && context != s_Context && UnityEngine.Object.FindObjectOfType<AppHub>().currentApplicationScreen != null)
		{
			s_Context = context;
			Console.WriteLine("[host] context loaded: " + context);
		}
	}

	static void PrintConsole(LogInfo info)
	{
		// Messages matching the remembered Unity log are dropped, so they are not printed twice.
		if (info.message != s_LastUnityLog && info.message != s_LastUnityStack)
			Console.WriteLine("[console] " + info.message);
	}

	/// <summary>Runs one input line; false ends the program.</summary>
	static bool Do(string line)
	{
		// Blank lines and lines starting with # are skipped, which lets input scripts carry notes.
		if (line.Length == 0 || line.StartsWith("#")) return true;
		// Plain text goes to whichever input field has focus. The host steps frames until a field
		// has focus, or gives up after WaitFrames.
		if (!line.StartsWith("/"))
		{
			InputField field = null;
			// RunUntil steps frames until the lambda is true. The lambda stores what it found in
			// the captured local.
			if (!EngineHost.RunUntil(() => (field = InputField.focused) != null, WaitFrames))
				Console.WriteLine("[host] no input field to type into");
			else
				field.Submit(line);
			return true;
		}
		// The command word runs up to the first space, and the rest is trimmed. For example,
		// "/press  OK" gives "/press" and "OK".
		string word = line.Split(' ')[0];
		string rest = line.Substring(word.Length).Trim();
		switch (word)
		{
			case "/quit":
				return false;
			case "/wait":
				// Seconds become frames at 60 per second, so "/wait 1.5" steps 90 frames. The
				// invariant culture makes "1.5" parse the same on every locale. A bad number
				// throws, and the loop logs the exception.
				EngineHost.RunFrames((int)(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture) * 60));
				return true;
			case "/back":
				// Escape stands for the device's back key.
				Input.SimulateKeyDown(KeyCode.Escape);
				return true;
			case "/press":
				Selectable button = null;
				// A toggle is flipped rather than pressed. The cast to Button holds because
				// FindButton returns only buttons and toggles.
				if (!EngineHost.RunUntil(() => (button = FindButton(rest)) != null, WaitFrames))
					Console.WriteLine($"[host] no button '{rest}' to press");
				else if (button is Toggle toggle)
					toggle.isOn = !toggle.isOn;
				else
					((Button)button).Press();
				return true;
			case "/screen":
				ShowScreen();
				return true;
			case "/pause":
			case "/resume":
				// /pause passes true and /resume passes false.
				EngineHost.Pause(word == "/pause");
				return true;
			case "/tap":
				// A finger's tap on an object that is no button (a card: its object is named after the card, e.g. Q_SPADES).
				UnityEngine.EventSystems.EventTrigger[] tapped = null;
				// Every active trigger with that name is clicked, whether its object is named as
				// given or as "CardView_" plus the name.
				if (!EngineHost.RunUntil(() => (tapped = FindTappable(rest)).Length > 0, WaitFrames))
					Console.WriteLine($"[host] nothing named '{rest}' to tap");
				else
					foreach (var target in tapped)
						UnityEngine.EventSystems.ExecuteEvents.Execute(target.gameObject, new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current),
							UnityEngine.EventSystems.ExecuteEvents.pointerClickHandler);
				return true;
			case "/focus":
				InputField input = null;
				// The field is found by its object's name or by the text of a label beside it.
				if (!EngineHost.RunUntil(() => (input = FindLabelled<InputField>(rest)) != null, WaitFrames))
					Console.WriteLine($"[host] no input field '{rest}' to focus");
				else
					input.ActivateInputField();
				return true;
			case "/choose":
				Dropdown dropdown = null;
				// The label is the first word and the option is the rest. For example, "/choose
				// Language English (UK)" gives "Language" and "English (UK)". A label containing a
				// space cannot be matched.
				string label = rest.Split(' ')[0], option = rest.Substring(label.Length).Trim();
				if (!EngineHost.RunUntil(() => (dropdown = FindLabelled<Dropdown>(label)) != null, WaitFrames))
					Console.WriteLine($"[host] no dropdown '{label}'");
				else if (dropdown.options.FindIndex(o => o.text == option) is int index && index < 0)
					Console.WriteLine($"[host] dropdown '{label}' has no option '{option}'");
				else
					dropdown.value = index;
				return true;
			default:
				// Unknown words are reported, and the program keeps running.
				Console.WriteLine($"[host] unknown word {word}: /press NAME, /tap NAME, /focus FIELD, /choose DROPDOWN OPTION, /back, /screen, /wait SECONDS, /pause, /resume, /quit");
				return true;
		}
	}

	/// <summary>A shown widget named so, or the one beside a shown label of that text (a form's field).</summary>
	static T FindLabelled<T>(string name) where T : Selectable =>
		UnityEngine.Object.FindObjectsOfType<T>().Where(w => Shown(w) && w.interactable).LastOrDefault(w => w.gameObject.name == name
			|| w.transform.parent != null && w.transform.parent.GetComponentsInChildren<Text>().Any(t => t.transform.parent == w.transform.parent && Shown(t) && t.text == name));

	/// <summary>A shown button or toggle that takes input, by its object's name.</summary>
	static Selectable FindButton(string name) =>
		UnityEngine.Object.FindObjectsOfType<Selectable>()
			.Where(b => (b is Button || b is Toggle) && Shown(b) && b.IsInteractable() && b.gameObject.name == name)
			.LastOrDefault();

	/// <summary>
	/// Unlike Shown, this checks only that the trigger is active and enabled, not whether its
	/// canvases are enabled.
	/// </summary>
	static UnityEngine.EventSystems.EventTrigger[] FindTappable(string name) =>
		UnityEngine.Object.FindObjectsOfType<UnityEngine.EventSystems.EventTrigger>()
			.Where(t => t.isActiveAndEnabled && (t.gameObject.name == name || t.gameObject.name == "CardView_" + name)).ToArray();

	/// <summary>
	/// Prints the open scenes, the shown non-empty UGUI and TextMesh Pro texts, and the buttons and
	/// toggles that take input. It also prints every audio source and particle system whether shown
	/// or not, and the Spine skeletons with an animation on track 0.
	/// </summary>
	static void ShowScreen()
	{
		Console.WriteLine("[screen] scenes: " + string.Join(", ", Enumerable.Range(0, UnityEngine.SceneManagement.SceneManager.sceneCount)
			.Select(i => UnityEngine.SceneManagement.SceneManager.GetSceneAt(i).name)));
		foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => Shown(t) && !string.IsNullOrEmpty(t.text)))
			Console.WriteLine($"[screen] {text.gameObject.name}: {text.text}");
		foreach (var text in UnityEngine.Object.FindObjectsOfType<TMPro.TMP_Text>().Where(t => Shown(t) && !string.IsNullOrEmpty(t.text)))
			Console.WriteLine($"[screen] {text.gameObject.name}: {text.text}");
		foreach (var button in UnityEngine.Object.FindObjectsOfType<Button>().Where(b => Shown(b) && b.IsInteractable()))
			Console.WriteLine($"[screen] button: {button.gameObject.name}" + (button.image != null && button.image.sprite != null ? $" ({button.image.sprite.name})" : ""));
		foreach (var toggle in UnityEngine.Object.FindObjectsOfType<Toggle>().Where(b => Shown(b) && b.IsInteractable()))
			Console.WriteLine($"[screen] toggle: {toggle.gameObject.name} {(toggle.isOn ? "on" : "off")}");
		foreach (var source in UnityEngine.Object.FindObjectsOfType<UnityEngine.AudioSource>())
			Console.WriteLine($"[screen] audio: {(source.clip != null ? source.clip.name : "-")}{(source.isPlaying ? " playing" : "")}{(source.mute ? " muted" : "")}");
		foreach (var particles in UnityEngine.Object.FindObjectsOfType<ParticleSystem>())
			Console.WriteLine($"[screen] particles: {particles.gameObject.name}");
		foreach (var skeleton in UnityEngine.Object.FindObjectsOfType<Spine.Unity.SkeletonAnimation>().Where(s => Shown(s) && s.state.GetCurrent(0) != null))
			Console.WriteLine($"[screen] animation: {skeleton.gameObject.name} {skeleton.state.GetCurrent(0).Animation.Name}");
	}

	/// <summary>Active, and under no disabled canvas.</summary>
	static bool Shown(Behaviour behaviour) =>
		behaviour.isActiveAndEnabled && behaviour.GetComponentsInParent<Canvas>(true).All(canvas => canvas.enabled);

	/// <summary>
	/// Tries the working directory first and then the app's base directory. From each, it walks up
	/// to the drive root and returns the first folder holding both data/ and Game.csproj.
	/// </summary>
	static string FindRoot()
	{
		foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				if (Directory.Exists(Path.Combine(dir.FullName, "data")) && File.Exists(Path.Combine(dir.FullName, "Game.csproj")))
					return dir.FullName;
		// Startup fails here when neither starting point has such a folder above it.
		throw new DirectoryNotFoundException("the folder holding Game.csproj and data/ was not found");
	}
}
