/*
 * Switches a UILabel to the built-in Arial font and shrinks its box to 80% for every language
 * except the four listed.
 */
using UnityEngine;

public class LocalizationFontChange : MonoBehaviour
{
	private const bool CHANGE_LABEL_SIZE = true;
	private const float LABEL_SIZE_MULTIPLIER = 0.8f;
	
	//---------------------------------------------//
	
	private UILabel label;
	
	//---------------------------------------------//
	
	void Awake()
	{
		// Cached in Awake so that Start can use it. Start assumes the component exists.
		label = GetComponent<UILabel>();
	}
	
	void Start()
	{
		if (Localization.language == StringKeys.ENGLISH || Localization.language == StringKeys.FRENCH ||
			Localization.language == StringKeys.GERMAN || Localization.language == StringKeys.SPANISH)
		{
			return;
		}
		
		Font arial = (Font)Resources.GetBuiltinResource(typeof(Font),"Arial.ttf");
		
		label.trueTypeFont = arial;
		
		// The cast truncates, so a width of 203 becomes 162.4 and then 162.
		label.width = (int)(label.width * LABEL_SIZE_MULTIPLIER);  
		label.height = (int)(label.height * LABEL_SIZE_MULTIPLIER);  
	}
}
