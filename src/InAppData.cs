/*
 * Fills one shop entry from the product table for its Type. It finds the gem and gold labels
 * inside their containers, writes the amounts, title and dollar cost, and collapses the layout
 * when a pack grants only one resource.
 */
using UnityEngine;

public class InAppData : MonoBehaviour {

	public InAppValues.InAppType Type;
	public InAppGUISerialized InAppGUI;

	private static float OneResourcePositionX = 10;

	/// <summary>
	/// Sets the Up of the IAP Gui element
	/// </summary>
	void Start () {
		int gold = 0;
		int gems = 0;
		InAppGUI.Gems = InAppGUI.GemContainer.GetComponentInChildren<UILabel>();
		InAppGUI.Gold = InAppGUI.GoldContainer.GetComponentInChildren<UILabel>();
		gems = InAppValues.getGems(Type);
		gold = InAppValues.getGold(Type);
		InAppGUI.Gems.text = gems.ToString();
		// Gold is shown in thousands with integer division, so 8000 shows "8k" and 75000 shows
		// "75k".
		InAppGUI.Gold.text = (gold/1000)+"k";
		InAppGUI.Title.text = InAppValues.getName(Type);
		InAppGUI.Cost.text = InAppValues.getCost(Type).ToString()+"$";

		//Hide container if its value is 0, and move the other to the center
		if(gold == 0){
			NGUITools.SetActive (InAppGUI.GoldContainer.gameObject, false);
			InAppGUI.Gold.text = string.Empty;
			InAppGUI.GemContainer.transform.localPosition = new Vector3(OneResourcePositionX, InAppGUI.GemContainer.transform.localPosition.y, InAppGUI.GemContainer.transform.localPosition.z);
		}else if(gems == 0){
			NGUITools.SetActive (InAppGUI.GemContainer.gameObject, false);
			InAppGUI.Gems.text = string.Empty;
			InAppGUI.GoldContainer.transform.localPosition = new Vector3(OneResourcePositionX, InAppGUI.GoldContainer.transform.localPosition.y, InAppGUI.GoldContainer.transform.localPosition.z);
		}
	}
}
