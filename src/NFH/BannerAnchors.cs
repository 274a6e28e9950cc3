using UnityEngine;

namespace NFH.Tools
{
	/// <summary>
	/// Anchor points of an in-house ad banner; InHouseAdBanner only holds it.
	/// </summary>
	public class BannerAnchors : MonoBehaviour
	{
	}
}
