// Stand-in for the Unity engine (UnityEngine): application, system, input and time.
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SystemLanguage { English, French, German, Spanish, Japanese, Chinese, Korean, Polish, Unknown }

	public static class Application
	{
		internal static NetworkReachability? reachability;

		public static string loadedLevelName { get; internal set; } = string.Empty;

		public static bool runInBackground { get; set; }

		/// <summary>The scene is loaded at the end of the frame, as the engine does.</summary>
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}

		/// <summary>From the machine's UI culture; Unknown where it names no language the game knows.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo culture = CultureInfo.CurrentUICulture;
				while (!culture.IsNeutralCulture && culture.Parent != culture) culture = culture.Parent;
				SystemLanguage language;
				return System.Enum.TryParse(culture.EnglishName, out language) ? language : SystemLanguage.Unknown;
			}
		}

		/// <summary>From the machine's network interfaces; a host or test may set it.</summary>
		public static NetworkReachability internetReachability
		{
			get
			{
				if (reachability.HasValue) return reachability.Value;
				bool up = NetworkInterface.GetAllNetworkInterfaces().Any(n =>
					n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
				return up ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			}
			set { reachability = value; }
		}
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
	}

	public static class Input
	{
		/// <summary>No touch screen on this host.</summary>
		public static int touchCount { get { return 0; } }
	}

	/// <summary>Advanced by the player loop only: time and deltaTime follow timeScale, realtimeSinceStartup does not.</summary>
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1;

		internal static void advance(float realDelta)
		{
			realtimeSinceStartup += realDelta;
			deltaTime = realDelta * timeScale;
			time += deltaTime;
		}

		internal static void reset()
		{
			time = deltaTime = realtimeSinceStartup = 0;
			timeScale = 1;
		}
	}
}
