/*
 * Maps named settings to storage keys and reads and writes them through SimpleCrypt. Generic
 * backend values get the prefix analyticsback_, and bools are stored as the ints 1 and 0.
 * Bundle-download entries embed a version number in their keys, so each version keeps its own
 * records.
 */
using UnityEngine;

public static class PrefsKeysBackend
{
	private const string bundlesDownloadedBase="bundlesDownloaded_v_";
	
	
	/// <summary>
	/// Prepended to every generic backend key and to both more-games links, so all keys from
	/// BraincloudPrefsManager are stored under it.
	/// </summary>
	private const string prefix="analyticsback_";	
	
	private const string TWITTER_PAGE="twitter";
	private const string FACEBOOK_PAGE ="fb";
	private const string OTHER_GAMES_LINK ="otherGames";
	private const string OTHER_GAMES_LINK_GP ="otherGamesGP";
	
	//Bundle downloader
	private const string bundleDownloadedPrefix = "bundle_downloaded_url_";
	private const string bundleDownloadedVersionPrefix = "bundle_downloaded_version_";
	private const string bundleDownloadUrlForVersion = "bundle_download_url_v";
	
	private const string bundle_urlSource = "bundle_urlSource";
	private const string bundle_primary = "bundle_primary";
	private const string bundle_max_source_count = "bundle_max_source_count";
	
	/// <summary>
	/// The version comes from PrefsKeysMain.getCurrentVersion(1000), so a flag set under one
	/// current version is not seen once that value changes.
	/// </summary>
	public static bool getBundlesDownloadedForCurrentVersion()
	{
		return getBundlesDownloadedForVersion(PrefsKeysMain.getCurrentVersion(1000));
	}
	
	public static void setBundlesDownloadedForCurrentVersion(bool val)
	{
		setBundlesDownloadedForVersion(val,PrefsKeysMain.getCurrentVersion(1000));
	}
	
	/// <summary>
	/// The key is the base plus the version, so version 12 gives bundlesDownloaded_v_12. The
	/// default of 0 makes a never-set version read false, and only a stored 1 reads true.
	/// </summary>
	public static bool getBundlesDownloadedForVersion(int version)
	{
		if(SimpleCrypt.GetInt(bundlesDownloadedBase+version.ToString(),0)==1)
		{
			return true;	
		}
		return false;
	}
	
	public static void setBundlesDownloadedForVersion(bool val,int version)
	{
		int a=0;
		if(val)
		{
			a = 1;	
		}
		SimpleCrypt.SetInt(bundlesDownloadedBase+version.ToString(),a);
	}
	
	public static string getAndroidMoreGamesLink(string defaultLink)
	{
		return SimpleCrypt.GetString(prefix+OTHER_GAMES_LINK_GP,defaultLink);
	}
	
	public static void setAndroidMoreGamesLink(string url)
	{
		 SimpleCrypt.SetString(prefix+OTHER_GAMES_LINK_GP,url);
	}
	
	public static string getIOSMoreGamesLink(string defaultLink)
	{
		return SimpleCrypt.GetString(prefix+OTHER_GAMES_LINK,defaultLink);
	}
	
	public static void setIOSMoreGamesLink(string url)
	{
		SimpleCrypt.SetString(prefix+OTHER_GAMES_LINK,url);
	}
	
	public static string getDownloadedBundleUrl(string bundleName)
	{
		// The key joins the prefix, bundle name and current version with no separator. A bundle
		// with nothing saved yields an empty string.
		return SimpleCrypt.GetString(bundleDownloadedPrefix+bundleName+PrefsKeysMain.getCurrentVersion(1000), string.Empty);	
	}
	
	public static void setDownloadedBundleUrl(string bundleName,string url)
	{	
		SimpleCrypt.SetString(bundleDownloadedPrefix+bundleName+PrefsKeysMain.getCurrentVersion(1000),url);	
	}
	
	public static int getDownloadedBundleVersion(string bundleName)
	{
		// Returns -100 when nothing is stored for this bundle under the current version.
		return SimpleCrypt.GetInt(bundleDownloadedVersionPrefix+bundleName+PrefsKeysMain.getCurrentVersion(1000),-100);	
	}
	
	public static void setDownloadedBundleVersion(string bundleName,int ver)
	{	
		SimpleCrypt.SetInt(bundleDownloadedVersionPrefix+bundleName+PrefsKeysMain.getCurrentVersion(1000),ver);	
	}
	
	public static void setBundleDownloadUrl(string url)
	{
		SimpleCrypt.SetString(bundleDownloadUrlForVersion + PrefsKeysMain.getCurrentVersion(1000),url);
	}
	
	public static string getBundleDownloadUrl()
	{
		return SimpleCrypt.GetString(bundleDownloadUrlForVersion + PrefsKeysMain.getCurrentVersion(1000),string.Empty);
	}
	
	public static void setBundleUrlSource(int number, int version,string url)
	{
		// The key is the base plus version plus source number with no separator, so version 5 and
		// number 2 give bundle_urlSource52.
		SimpleCrypt.SetString(bundle_urlSource + version + number.ToString(),url);
	}
	
	public static string getBundleUrlSource(int number,int version, string defaultUrl)
	{
		return SimpleCrypt.GetString(bundle_urlSource + version + number.ToString(),defaultUrl);
	}
	
	public static void setBundleMaxSources(int cnt,int version)
	{
		SimpleCrypt.SetInt(bundle_max_source_count + version ,cnt);
	}
	
	public static int getBundleMaxSources(int version)
	{
		// Like getBundlePrimarySource, this returns 0 when the version has no entry. Unlike the
		// generic keys, these bundle keys carry no analyticsback_ prefix.
		return SimpleCrypt.GetInt(bundle_max_source_count + version,0);
	}
	
	public static void setBundlePrimarySource(int cnt,int version)
	{
		SimpleCrypt.SetInt(bundle_primary + version ,cnt);
	}
	
	public static int getBundlePrimarySource(int version)
	{
		return SimpleCrypt.GetInt(bundle_primary + version,0);
	}
	
	
	public static string getBackendKeyString(string key, string defaultValue="")
	{
		return SimpleCrypt.GetString(prefix+key,defaultValue);
	}
	
	public static  int getBackendKeyInt(string key, int defaultValue =0)
	{
		return SimpleCrypt.GetInt(prefix+key,defaultValue);
	}
	
	public static float getBackendKeyFloat(string key, float defaultValue=0)
	{
		return SimpleCrypt.GetFloat(prefix+key,defaultValue);
	}
	
	public static bool getBackendKeyBool(string key, bool defaultValue=false)
	{
		// The default is passed as 1 or 0, so an absent key returns defaultValue, while a stored
		// value other than 1 reads as false.
		return SimpleCrypt.GetInt(prefix+key,defaultValue?1:0)==1?true:false;
	}
	
	public static void setBackendKeyString(string key, string value)
	{
		 SimpleCrypt.SetString(prefix+key,value);
	}
	
	public static void setBackendKeyInt(string key, int value)
	{	
		SimpleCrypt.SetInt(prefix+key,value);
	}
	
	public static void setBackendKeyFloat(string key, float value)
	{	
		SimpleCrypt.SetFloat(prefix+key,value);
	}
	
	public static void setBackendKeyBool(string key, bool value)
	{
		SimpleCrypt.SetInt(prefix+key,value?1:0);
	}
}
