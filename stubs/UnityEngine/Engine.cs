// Stand-in for the Unity engine's player loop (the host side, not a Unity API):
// ticks the frame, sends application pause, loads scenes and resets for tests. As the engine does,
// an exception from a script is logged and the loop goes on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static string pendingLevel;
		static readonly List<Action> pluginAnswers = new List<Action>();

		/// <summary>Told the name of each scene the engine loads, so that the host can build its objects.</summary>
		public static Action<string> sceneLoading;

		public static int frameCount { get; private set; }

		/// <summary>One frame: Start before a script's first Update, then the plug-ins' answers, Update, coroutines, Invoke timers, LateUpdate and a pending scene load.</summary>
		public static void tick(float deltaTime)
		{
			frameCount++;
			Time.advance(deltaTime);
			foreach (MonoBehaviour mb in running())
			{
				if (mb.started || !mb.awoken) continue;
				mb.started = true;
				mb.call("Start", null);
			}
			Action[] due = pluginAnswers.ToArray();
			pluginAnswers.Clear();
			foreach (Action answer in due)
			{
				try { answer(); }
				catch (Exception e) { Debug.LogException(e); }
			}
			foreach (MonoBehaviour mb in running()) mb.call("Update", null);
			foreach (MonoBehaviour mb in running())
			{
				foreach (var routine in mb.routines.ToArray())
				{
					if (mb.routines.Contains(routine) && !MonoBehaviour.step(routine.Value)) mb.routines.Remove(routine);
				}
			}
			foreach (MonoBehaviour mb in running())
			{
				foreach (MonoBehaviour.Invocation inv in mb.invocations.ToArray())
				{
					if (inv.due > Time.time || mb.destroyed) continue;
					if (inv.repeat < 0) mb.invocations.Remove(inv);
					else inv.due += inv.repeat;
					mb.call(inv.method, null);
				}
			}
			foreach (MonoBehaviour mb in running()) mb.call("LateUpdate", null);
			if (pendingLevel != null) loadPendingLevel();
		}

		/// <summary>For the stand-ins of plug-ins: an answer given on the next frame, as the plug-in's own side calls back.</summary>
		public static void answerLater(Action answer)
		{
			pluginAnswers.Add(answer);
		}

		/// <summary>The application goes to the background (true) or comes back (false).</summary>
		public static void pause(bool paused)
		{
			foreach (MonoBehaviour mb in running()) mb.call("OnApplicationPause", paused);
		}

		/// <summary>For tests: no objects, no scene, time at zero, the machine's own reachability.</summary>
		public static void reset()
		{
			foreach (GameObject go in objects.ToArray()) go.destroyTree();
			objects.Clear();
			pendingLevel = null;
			pluginAnswers.Clear();
			sceneLoading = null;
			frameCount = 0;
			Application.loadedLevelName = string.Empty;
			Application.runInBackground = false;
			Application.reachability = null;
			Time.reset();
		}

		static List<MonoBehaviour> running()
		{
			return objects.Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<MonoBehaviour>())
				.Where(mb => mb.enabled && !mb.destroyed).ToList();
		}

		static void loadPendingLevel()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null && !go.keptOnLoad) go.destroyTree();
			}
			Application.loadedLevelName = level;
			Debug.Log("[engine] scene loaded: " + level);
			sceneLoading?.Invoke(level);
		}
	}
}
