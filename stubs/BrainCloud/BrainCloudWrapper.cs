// Stand-in for the brainCloud client (anonymous sign-in and global properties). No server is
// reached: the global properties come from the JSON file that the BRAINCLOUD_PROPERTIES
// environment variable names. With no file set, no server is reachable and requests never answer.
// Answers come on a later frame, from the player loop, as the client's own update loop gives them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace BrainCloud
{
	public delegate void SuccessCallback(string responseData, object cbObject);

	public delegate void FailureCallback(int statusCode, int reasonCode, string responseData, object cbObject);

	public class BrainCloudWrapper
	{
		public const string ANONYMOUS_ID_KEY = "brainCloud.anonymousId";
		public const string PROFILE_ID_KEY = "brainCloud.profileId";

		static readonly BrainCloudWrapper wrapper = new BrainCloudWrapper();
		static BrainCloudClient client = new BrainCloudClient();

		public static void Initialize()
		{
			client = new BrainCloudClient();
			client.initialized = true;
		}

		public static BrainCloudClient GetBC() { return client; }

		public static BrainCloudWrapper GetInstance() { return wrapper; }

		public string GetStoredProfileId() { return PlayerPrefs.GetString(PROFILE_ID_KEY); }

		public string GetStoredAnonymousId() { return PlayerPrefs.GetString(ANONYMOUS_ID_KEY); }

		public void ResetStoredProfileId() { PlayerPrefs.DeleteKey(PROFILE_ID_KEY); }

		public void ResetStoredAnonymousId() { PlayerPrefs.DeleteKey(ANONYMOUS_ID_KEY); }

		/// <summary>A new anonymous id is made when none is stored; a stored profile id without its anonymous id is refused with 202.</summary>
		public void AuthenticateAnonymous(SuccessCallback success, FailureCallback failure)
		{
			BrainCloudClient bc = client;
			bc.answerLater(delegate (string properties)
			{
				if (GetStoredProfileId() != string.Empty && GetStoredAnonymousId() == string.Empty)
				{
					failure(202, 0, "{\"status\":202,\"message\":\"stored profile id does not match the anonymous id\"}", null);
					return;
				}
				if (GetStoredAnonymousId() == string.Empty) PlayerPrefs.SetString(ANONYMOUS_ID_KEY, Guid.NewGuid().ToString());
				if (GetStoredProfileId() == string.Empty) PlayerPrefs.SetString(PROFILE_ID_KEY, Guid.NewGuid().ToString());
				bc.authenticated = true;
				success(JsonFx.Json.JsonWriter.Serialize(new Dictionary<string, object> {
					{ "status", 200 }, { "data", new Dictionary<string, object> { { "profileId", GetStoredProfileId() } } } }), null);
			});
		}
	}

	public class BrainCloudClient
	{
		internal bool initialized;
		internal bool authenticated;
		int authenticationTimeout;
		List<int> packetTimeouts;

		public GlobalAppService GlobalAppService { get; }

		public BrainCloudClient() { GlobalAppService = new GlobalAppService(this); }

		public void SetAuthenticationPacketTimeout(int seconds) { authenticationTimeout = seconds; }

		public void SetPacketTimeouts(List<int> seconds) { packetTimeouts = seconds; }

		public bool IsInitialized() { return initialized; }

		public bool IsAuthenticated() { return authenticated; }

		/// <summary>Queues an answer for a later frame, when a properties file is set.</summary>
		internal void answerLater(Action<string> answer)
		{
			string path = Environment.GetEnvironmentVariable("BRAINCLOUD_PROPERTIES");
			if (string.IsNullOrEmpty(path)) return;
			Engine.answerLater(delegate { answer(path); });
		}
	}

	public class GlobalAppService
	{
		readonly BrainCloudClient client;

		internal GlobalAppService(BrainCloudClient client) { this.client = client; }

		/// <summary>Answers {"status":200,"data":{...}} with the file's properties; a session is needed and the file must hold a JSON object.</summary>
		public void ReadProperties(SuccessCallback success, FailureCallback failure, object cbObject)
		{
			client.answerLater(delegate (string path)
			{
				if (!client.authenticated)
				{
					failure(403, 0, "{\"status\":403,\"message\":\"no session\"}", cbObject);
					return;
				}
				try
				{
					string properties = File.ReadAllText(path);
					using (JsonDocument doc = JsonDocument.Parse(properties))
					{
						if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new JsonException("not an object");
					}
					success("{\"status\":200,\"data\":" + properties + "}", cbObject);
				}
				catch (Exception e) when (e is IOException || e is JsonException)
				{
					failure(500, 0, JsonFx.Json.JsonWriter.Serialize(new Dictionary<string, object> { { "status", 500 }, { "message", e.Message } }), cbObject);
				}
			});
		}
	}
}

namespace BrainCloud.JsonFx.Json
{
	/// <summary>Writes the client's JSON responses.</summary>
	public static class JsonWriter
	{
		public static string Serialize(object value) { return JsonSerializer.Serialize(value); }
	}
}

namespace BrainCloud.Entity
{
	/// <summary>The client's entity namespace, which the game imports; it uses none of its members.</summary>
	internal static class EntityNamespace { }
}
