using UnityEngine;

/// <summary>
/// The info popup's kinds of closing and pictures.
/// </summary>
public class PopupInfo : MonoBehaviour
{
	public enum infoPopupCloseType
	{
		ok
	}

	public enum infoPopupPictureType
	{
		none
	}
}
