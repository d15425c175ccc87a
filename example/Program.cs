// The example program does the engine's part: it registers what each scene of this commit holds
// (example/Scenes), loads the scene named on the command line and runs the typed commands of
// shared/example.md, printing what the game logs as it happens.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
	public static int Main(string[] args)
	{
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		if (args.Length == 0)
		{
			Console.Error.WriteLine("usage: example SCENE [suit=N] [level=Easy|Hard] [price=N] [seed=N] [platform=P] [language=L] < commands");
			return 2;
		}
		Scenes.RegisterAll();
		foreach (string arg in args.Skip(1)) Setting(arg);
		Host.LoadScene(args[0]);
		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Host.Log("> " + line);
			Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
		}
		return 0;
	}

	/// <summary>What the earlier scenes, not in this commit, would have set.</summary>
	static void Setting(string arg)
	{
		string[] kv = arg.Split('=', 2);
		switch (kv[0])
		{
			case "suit": C_Scene3Controll.mv_need_suit = int.Parse(kv[1]); break;
			case "level": C_Scene3Controll.level = Enum.Parse<C_Enums.Level>(kv[1]); break;
			case "price": C_CashBoxControll._money = int.Parse(kv[1]); break;
			case "seed": UnityEngine.Random.InitState(int.Parse(kv[1])); break;
			case "platform": Application.platform = Enum.Parse<RuntimePlatform>(kv[1]); break;
			case "language": Application.systemLanguage = Enum.Parse<SystemLanguage>(kv[1]); break;
			default: throw new ArgumentException("unknown setting " + arg);
		}
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Command(string[] c)
	{
		switch (c[0])
		{
			case "wait":
				Host.Run(F(c[1]));
				break;
			case "click":
				HostInput.Pointer(new Vector2(F(c[1]), F(c[2])), true, false);
				Host.Frame();
				HostInput.Pointer(new Vector2(F(c[1]), F(c[2])), false, true);
				Host.Frame();
				break;
			case "drag":
				var from = new Vector2(F(c[1]), F(c[2]));
				var to = new Vector2(F(c[3]), F(c[4]));
				HostInput.Pointer(from, true, false);
				Host.Frame();
				for (int i = 1; i <= 10; i++)
				{
					HostInput.Pointer(Vector2.MoveTowards(from, to, (to - from).magnitude * i / 10f), false, false);
					Host.Frame();
				}
				HostInput.Pointer(to, false, true);
				Host.Frame();
				break;
			case "key":
				HostInput.Key(Enum.Parse<KeyCode>(c[1]));
				Host.Frame();
				break;
			case "call":
				Call(c[1], c[2]);
				Host.Frame();
				break;
			case "show":
				Show.Print(c.Length > 1 ? c[1] : null);
				break;
			default:
				Host.Log("unknown command: " + c[0]);
				break;
		}
	}

	/// <summary>What a UI button's wiring would do: call the public method of a component on the object.</summary>
	static void Call(string objectName, string method)
	{
		GameObject go = GameObject.Find(objectName);
		if (go == null) { Host.Log("no active object " + objectName); return; }
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
			if (m == null) continue;
			object[] a = m.GetParameters().Length == 0 ? null : new object[] { new PointerEventData(EventSystem.current) };
			try { m.Invoke(mb, a); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return;
		}
		Host.Log("no method " + method + " on " + objectName);
	}
}
