// Stand-in for the ad services (the mediation SDK and the in-house ad server): no ads are shown;
// what the game hands on is logged and kept.
using System.Collections.Generic;
using UnityEngine;

public class AdvancedAds
{
	public static AdvancedAds Instance { get; } = new AdvancedAds();

	public bool initialized { get; private set; }

	public void Init()
	{
		initialized = true;
		Debug.Log("[Ads] initialized");
	}
}

public class InHouseAdController
{
	public static InHouseAdController Instance { get; } = new InHouseAdController();

	public List<string> adDataUrls { get; private set; } = new List<string>();
	public int bannerTaps { get; private set; }

	public void loadAdData(List<string> urls)
	{
		adDataUrls = new List<string>(urls);
		Debug.Log("[InHouseAds] ad data: " + string.Join(", ", urls));
	}

	/// <summary>The player tapped the in-house banner.</summary>
	public void bannerPressed()
	{
		bannerTaps++;
		Debug.Log("[InHouseAds] banner tapped");
	}
}
