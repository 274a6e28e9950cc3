/*
 * Exposes a banner's anchors through a static instance set in Awake and forwards banner presses to
 * InfoFeedback.
 */
using UnityEngine;
using NFH.Tools;

public class InHouseAdBanner : MonoBehaviour {


	public static InHouseAdBanner instance;
	
	
	public BannerAnchors banner;

	// Use this for initialization
	void Awake () {

		instance = this;
	}
	
	public BannerAnchors getBanner(){

		return banner;
	}

	public void bannerPressed(){

		InfoFeedback.Instance.inHouseAdBannerPressed();
	}
				
}
