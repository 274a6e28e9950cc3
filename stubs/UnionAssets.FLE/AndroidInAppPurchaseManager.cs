// Stand-in for the Android billing plug-in (UnionAssets.FLE): set-up and product details succeed;
// a purchase answers unpaid unless a test's own call has set answerPaid. A paid purchase goes into
// the inventory and a consume takes it out. Answers come through the listeners: set-up and product
// details on a later frame, from the player loop, as the plug-in's native side gives them; purchase
// and consume at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE
{
	public class SA_Singleton<T> where T : new()
	{
		/// <summary>Lives for the whole process, through scene loads and test resets.</summary>
		public static T instance { get; } = new T();
	}

	public class CEvent
	{
		public object data;
	}

	public class GooglePurchaseTemplate
	{
		public string SKU;
	}

	public class GoogleInventory
	{
		public List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();
	}

	public class BillingResult
	{
		public bool isSuccess;
		public GooglePurchaseTemplate purchase;
	}

	public class AndroidInAppPurchaseManager
	{
		readonly List<string> products = new List<string>();
		readonly Dictionary<string, List<Action<CEvent>>> listeners = new Dictionary<string, List<Action<CEvent>>>();

		public GoogleInventory inventory = new GoogleInventory();

		/// <summary>Unpaid unless a test sets it.</summary>
		public bool answerPaid;

		public void addProduct(string sku) { products.Add(sku); }

		public void addEventListener(string eventName, Action<CEvent> handler)
		{
			if (!listeners.ContainsKey(eventName)) listeners[eventName] = new List<Action<CEvent>>();
			listeners[eventName].Add(handler);
		}

		public void loadStore(string base64EncodedPublicKey)
		{
			Engine.answerLater(delegate { dispatch("on_billing_setup_finished", true, null); });
		}

		public void retrieveProducDetails()
		{
			Engine.answerLater(delegate { dispatch("on_retrieve_produc_finished", true, null); });
		}

		public void purchase(string sku)
		{
			GooglePurchaseTemplate bought = new GooglePurchaseTemplate { SKU = sku };
			bool paid = answerPaid && products.Contains(sku);
			if (paid) inventory.purchases.Add(bought);
			Debug.Log("[Billing] purchase " + sku + (paid ? ": paid" : ": not paid"));
			dispatch("on_product_purchased", paid, bought);
		}

		public void consume(string sku)
		{
			GooglePurchaseTemplate owned = inventory.purchases.Find(p => p.SKU == sku);
			inventory.purchases.Remove(owned);
			dispatch("on_product_consumed", owned != null, owned);
		}

		void dispatch(string eventName, bool success, GooglePurchaseTemplate purchase)
		{
			CEvent e = new CEvent { data = new BillingResult { isSuccess = success, purchase = purchase } };
			if (listeners.ContainsKey(eventName))
				foreach (Action<CEvent> handler in listeners[eventName].ToArray()) handler(e);
		}
	}
}
