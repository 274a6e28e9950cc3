/*
 * Plain data component holding asset-bundle URLs plus a download-speed test flag and name.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackendAssetBundleData : MonoBehaviour 
{
	public string downloadSpeedTestName = string.Empty;

	public bool isTestingDownloadSpeed;

	public List<string> urls;
}
