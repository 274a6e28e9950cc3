using UnityEngine;

/// <summary>
/// Shows and hides a panel.
/// </summary>
public class PanelAnimationInfo : MonoBehaviour
{
	public void Animate(bool show, bool instant)
	{
		NGUITools.SetActive(gameObject, show);
	}
}
