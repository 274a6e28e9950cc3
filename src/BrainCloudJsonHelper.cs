/*
 * Key checks over LitJson JsonData that tolerate null input. Each helper returns false or null
 * when the data is null or is not a JSON object, instead of throwing.
 */
using System;
using BrainCloud.JsonFx.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrainCloud;
using BrainCloud.Entity;
using LitJson;

public class BrainCloudJsonHelper : MonoBehaviour {

	public static bool JsonDataContainsKey(JsonData data, string key)
	{
		bool response = false;

		if (data == null)return response;

		if(!data.IsObject)return response;

		IDictionary dic = data as IDictionary;

		if (dic == null)
			return response;

		if(dic.Contains(key))
		{
			response = true;
		}

		return response;
		
	}



	public static IDictionary getDictionaryFromJsonData(JsonData data)
	{
		if (data == null)
			return null;
		
		if(!data.IsObject)
			return null;

		// JsonData implements IDictionary, so an object node is returned as itself.
		return data;

	}

	public static bool tDictionaryContainsKey(IDictionary tdictionary, string key)
	{
		if (tdictionary == null)
			return false;

		if (tdictionary.Contains(key))
		{
			return true;
		}

		return false;
		
	}


}
