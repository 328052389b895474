// Stand-in for the Unity editor/player's own part (no engine type of that name exists): the API through which
// a headless host (the example, the tests) builds the scene's roots, runs frames and delivers touches and keys.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityHost
{
	public static class Host
	{
		public const int Seed = 12345;

		// A fresh world: every object gone, time 0, no input, no recorded URLs, Random reseeded, the screen back
		// to 640x1136, prefs kept in dataFolder (null: STUB_DATA_DIR, else a temporary folder).
		public static void Reset(string dataFolder)
		{
			World.Reset();
			Input.Clear();
			Application.openedUrls.Clear();
			Application.quitCalled = false;
			PlayerPrefs.SetFolder(dataFolder);
			UnityEngine.Random.InitState(Seed);
			Screen.w = 640;
			Screen.h = 1136;
		}

		// A root object in the scene; a placeholder one grows the children and components the code asks for.
		public static GameObject CreateRoot(string name, bool placeholder = false)
		{
			GameObject go = new GameObject(name);
			go.m_placeholder = placeholder;
			return go;
		}

		// A prefab-like template kept outside the scene (what Instantiate clones); it grows, as a placeholder, the
		// children and components the code asks of it beyond those the host gives it.
		public static GameObject CreateTemplate(string name) { return World.MakeTemplate(name); }

		public static void Frame() { World.Frame(); }
		public static void Frames(int n) { for (int i = 0; i < n; i++) World.Frame(); }
		public static void RunSeconds(float s) { Frames((int)Math.Ceiling(s / Time.deltaTime - 1e-4)); }

		// NGUI's order: OnPress(true) on press; OnPress(false) then OnClick() on release, by name, to every
		// component of the object (as a message: disabled scripts receive it too). The touch is present from
		// the press through the release call.
		// Returns false (and delivers nothing) when the object is missing, destroyed or inactive.
		public static bool Press(GameObject go, Vector2 screenPos)
		{
			if (go == null || !go.activeInHierarchy) return false;
			Input.touching = true;
			Input.touchPos = screenPos;
			return Deliver(go, "OnPress", true);
		}

		public static void MoveTouch(Vector2 screenPos)
		{
			Input.touchPos = screenPos;
		}

		public static bool Release(GameObject go, Vector2 screenPos)
		{
			Input.touching = true;
			Input.touchPos = screenPos;
			bool ok = Deliver(go, "OnPress", false);
			if (ok) Deliver(go, "OnClick");
			Input.touching = false;
			return ok;
		}

		public static bool Click(GameObject go) { return Deliver(go, "OnClick"); }

		public static bool Tap(GameObject go)
		{
			Vector2 p = new Vector2(Screen.width / 2f, Screen.height / 2f);
			if (!Press(go, p)) return false;
			World.Frame();
			return Release(go, p);
		}

		static bool Deliver(GameObject go, string method, params object[] args)
		{
			if (go == null || !go.activeInHierarchy) return false;
			foreach (Component c in go.m_components.ToArray())
				if (!c.m_destroyed) World.Send(c, method, args);
			return true;
		}

		// The app leaves the screen (true) or comes back (false): OnApplicationPause to every active script.
		public static void ApplicationPause(bool pause)
		{
			foreach (MonoBehaviour b in World.behaviours.ToArray())
				if (World.Runs(b)) World.Send(b, "OnApplicationPause", pause);
		}

		// GetKeyDown (down) or GetKeyUp (up) holds for the next frame.
		public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down); }

		// "A/B/C" from the scene's roots, inactive objects included.
		public static GameObject FindPath(string path)
		{
			string[] parts = path.Split('/');
			foreach (GameObject root in World.roots)
			{
				if (root.m_destroyed || root.name != parts[0]) continue;
				Transform t = root.transform;
				for (int i = 1; i < parts.Length && t != null; i++)
				{
					Transform next = null;
					foreach (Transform c in t.m_children) if (!c.m_destroyed && c.name == parts[i]) { next = c; break; }
					t = next;
				}
				if (t != null) return t.gameObject;
			}
			return null;
		}

		public static IEnumerable<GameObject> Roots
		{
			get { foreach (GameObject r in World.roots.ToArray()) if (!r.m_destroyed) yield return r; }
		}

		public static List<string> OpenedUrls { get { return Application.openedUrls; } }
		public static bool QuitCalled { get { return Application.quitCalled; } }
		public static int ScreenWidth { get { return Screen.w; } set { Screen.w = value; } }
		public static int ScreenHeight { get { return Screen.h; } set { Screen.h = value; } }

		// Exceptions thrown by the game's messages and coroutines (printed and skipped, as the engine does).
		public static List<Exception> Errors { get { return World.errors; } }
	}
}
