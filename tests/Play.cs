// Test helpers: a fresh start of the game on the engine stand-in, through the example's scenes,
// and a local server that the WWW_HOST setting points the game's requests at.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	/// <summary>A new process's state: the engine's, and the game's statics at their start values.</summary>
	public static void Fresh(gameINFO.paymentModel model = gameINFO.paymentModel.PREMIUM)
	{
		Host.Reset();
		nwAdManager.adsEnabled = true;
		nwAdManager.adInterval = 3;
		nwAdManager.adStart = 5;
		nwAdManager.cbVidReady = false;
		nwAdManager.vungleVidReady = false;
		nwAnalytics.Instance = null;
		global::Galaxy.currentGalaxy = null;
		Scenes.Register(model);
	}

	/// <summary>Boots to the menu, with the prefs set first as a player's earlier sessions left them.</summary>
	public static void Start(gameINFO.paymentModel model = gameINFO.paymentModel.PREMIUM, Action prefs = null)
	{
		Fresh(model);
		if (prefs != null) {
			prefs();
		}
		Application.LoadLevel(0);
		Host.Run(1f);
		Application.LoadLevel("MAIN");
		Host.Run(2f);
	}

	/// <summary>Int prefs written as "key=value key=value".</summary>
	public static void SetInts(string prefs)
	{
		foreach (string pref in prefs.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			PlayerPrefs.SetInt(pref.Split('=')[0], int.Parse(pref.Split('=')[1]));
		}
	}

	/// <summary>Straight into a level, the way the menu leaves the prefs.</summary>
	public static void Level(string scene, string galaxy = "Hello World", string history = "LVL_K_01&LVL_K_02&LVL_K_29")
	{
		PlayerPrefs.SetString("currentGalaxy", galaxy);
		PlayerPrefs.SetString("galaxy_history", history);
		Application.LoadLevel(scene);
		Host.Run(0.5f);
	}

	public static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, "no active object " + name);
		return go;
	}

	public static T Get<T>(string name) where T : Component
	{
		return Find(name).GetComponent(typeof(T)) as T;
	}

	public static string Text(string name)
	{
		return Get<UILabel>(name).text;
	}

	public static void Tap(string name)
	{
		Host.Tap(Find(name));
	}

	public static void Send(string name, string message, object arg = null)
	{
		Find(name).SendMessage(message, arg);
		Host.Frame();
	}

	public static MENU Menu {
		get { return Get<MENU>("MENU"); }
	}

	public static Galaxy Galaxy(int index)
	{
		return Menu.galaxyManager.galaxies[index];
	}

	public static void CollectRequiredStars()
	{
		Host.TriggerEnter(Find("STAR1"));
		Host.TriggerEnter(Find("STAR2"));
		Host.Run(0.5f);
	}
}

/// <summary>Answers on 127.0.0.1 by path, and records every request as "METHOD path?query body".</summary>
public sealed class Server : IDisposable
{
	private readonly HttpListener listener = new HttpListener();
	private readonly Func<string, byte[]> reply;
	public readonly List<string> requests = new List<string>();

	public Server(Func<string, byte[]> reply)
	{
		this.reply = reply;
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		string prefix = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(prefix);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
		Environment.SetEnvironmentVariable("WWW_HOST", prefix);
	}

	public static byte[] Bytes(string text)
	{
		return text == null ? null : Encoding.UTF8.GetBytes(text);
	}

	public string[] Requests()
	{
		lock (requests) {
			return requests.ToArray();
		}
	}

	private void Serve()
	{
		while (listener.IsListening) {
			HttpListenerContext context;
			try {
				context = listener.GetContext();
			} catch (Exception) {
				return;
			}
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			string path = context.Request.Url.PathAndQuery;
			lock (requests) {
				requests.Add(context.Request.HttpMethod + " " + path + " " + body);
			}
			byte[] answer = reply(path);
			context.Response.StatusCode = answer == null ? 404 : 200;
			if (answer != null) {
				context.Response.OutputStream.Write(answer, 0, answer.Length);
			}
			context.Response.Close();
		}
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("WWW_HOST", null);
		listener.Stop();
	}
}
