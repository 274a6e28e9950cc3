/// <summary>
/// Holds compile-time string constants: four language names that are compared with the current
/// language, plus keys that are looked up for menu, in-game and tutorial texts.
/// </summary>
public class StringKeys
{
	/// <summary>
	/// Localization string keys and the names of the languages that use the default font.
	/// </summary>
	public const string ENGLISH						= "English";
	/// <summary>
	/// LocalizationFontChange keeps the default font only for these four. Adding a name here
	/// changes nothing unless that check also uses it.
	/// </summary>
	public const string FRENCH						= "French";
	public const string GERMAN						= "German";
	public const string SPANISH						= "Spanish";
	
// AWARENESS 2: menu texts
	public const string GAME_OVER					= "game over";
	/// <summary>
	/// Each key must match its localization entry exactly, spaces and case included. Because these
	/// are const, their values are copied into calling code at compile time, so callers must be
	/// rebuilt after a change.
	/// </summary>
	public const string POINTS						= "points";
	public const string NEW_RECORD					= "new record";
	public const string YOUR_SCORE					= "your score";
	public const string BEST						= "best";
	public const string SHARE						= "share";
	public const string GO							= "go";
	public const string TIME_CHALLENGE_ABORT		= "time challenge abort";
	public const string WITH_YOUR_FRIENDS			= "with your friends";
	public const string TWITTER_TITLE				= "twitter title";
	public const string TWITTER_DESCRIPTION			= "twitter description";
	public const string FACEBOOK_TITLE				= "facebook title";
	public const string FACEBOOK_DESCRIPTION		= "facebook description";
	public const string PROMO_SCREEN_LINK			= "promo screen link";
	public const string CONGRATULATIONS				= "congratulations";
	public const string AUTHORIZATION_FAILED		= "authorization failed";
	public const string POST_NOT_SEND				= "post not send";
	public const string PURCHASE_SUCCESS			= "purchase success";
	public const string NO_INTERNET_ACCESS			= "no internet access";
	public const string NO_MONEY_WAS_TAKEN_FROM_YOUR_ACCOUNT	= "no money was taken from your account";
	public const string FACEBOOK_SCORE				= "facebook score";
	public const string SOMETHING_WENT_WRONG		= "something went wrong";
	public const string TIME_CHALLENGE_DESCRIPTION	= "time challenge description";
	public const string START_TIME_CHALLENGE		= "start time challenge";
	public const string TO_CHANGE_QUALITY			= "to change quality";
	public const string NO							= "no";
	public const string YES							= "yes";
	public const string OK							= "ok";
	public const string NEW_LEVEL_UNLOCKED			= "new level unlocked";
	public const string NEW_CAT_UNLOCKED			= "new cat unlocked";
	public const string NEW_STUFF_UNLOCKED			= "new stuff unlocked";
	public const string FAILED_TO_PURCHASE			= "failed to purchase";
	public const string COMPLETE_PREVIOUS_TIME_CHALLENGE	= "complete previous time challenge";
	public const string WOULD_YOU_LIKE_TO_GO_THERE			= "would you like to go there";
	public const string QUALITY					= "quality";
	public const string SOUND					= "sound";
	public const string MUSIC					= "music";
	public const string GAMEPLAY_RECORDING		= "gameplay recording";
	public const string FACE_RECORDING			= "face recording";
	public const string LOW						= "low";
	public const string MEDIUM					= "medium";
	public const string HIGH					= "high";
	public const string BUY						= "buy";
	/// <summary>
	/// IN is a legal identifier because C# reserves "in" only in lower case.
	/// </summary>
	public const string IN						= "in";
	public const string BUY_FULL				= "buy full";
	public const string MORE_GAMES				= "more games";

///////////////////////
	
// AWARENESS 3: INGAME button texts
	public const string TRY_TO_DESTROY_TV		= "try to destroy tv";
	/// <summary>
	/// This is close in wording to TUTORIAL_GET_POINTS but is a different string, so the two look
	/// up separate entries.
	/// </summary>
	public const string GET_POINTS_BY_DESTROYING_STUFF	= "get points by destroying stuff";
// AWARENESS 3: INGAME messages
	public const string I_AM_HUNGRY_BRING_ME_SOME_FOOD	= "i am hungry bring me some food";
	public const string CATCH_THE_PUPPY					= "catch the puppy";
	/// <summary>
	/// The value has more words than the name, so data must match the value and not the name.
	/// </summary>
	public const string BRING_SOME_FOOD_FOR_THE_PUPPY	= "bring some food for the puppy he is hungry";
	public const string PUPPY_LIKES_MEAT_BRING_HIM_SOME_SAUSAGE_OR_STEAK	= "puppy likes meat bring him some sausage or steak";

// AWARENESS 4: INGAME TUTORIALS
	public const string TUTORIAL_JOYSTICK			= "tutorial joystick";
	public const string TUTORIAL_JUMP_BUTTON		= "tutorial jump button";
	public const string TUTORIAL_SCRATCH_BUTTON		= "tutorial scratch button";
	public const string TUTORIAL_BOOST_BUTTON		= "tutorial boost button";
	public const string TUTORIAL_INTERACTION		= "tutorial interaction";
	public const string TUTORIAL_TIME_CHALLENGE		= "tutorial time challenge";
	public const string TUTORIAL_COMBO				= "tutorial combo";
	/// <summary>
	/// Unlike the keys above, these three are capitalised sentences. The sentence itself is the
	/// lookup key, so editing its wording changes the key.
	/// </summary>
	public const string TUTORIAL_GET_POINTS			= "Get points by destroying items";
	public const string TUTORIAL_DESTROY_GROUP		= "Destroy group of objects to perform combo";
	public const string TUTORIAL_BREAK_VASES		= "Break these vases";
}
