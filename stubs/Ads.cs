// Stand-in for the advert services: they keep and print what they are told.
using System;
using System.Collections.Generic;
using System.Globalization;

public static class AppLovin {

	public static string hasUserConsent;

	public static void SetHasUserConsent(string consent) {
		hasUserConsent = consent;
		Console.WriteLine("AppLovin consent: " + consent);
	}
}

// Its instance stands in for the house ad, whose country is the device's region.
public class PluginInterface {

	public static PluginInterface HouseAdInstance = new PluginInterface();
	public string m_CountryCode = RegionInfo.CurrentRegion.TwoLetterISORegionName;
}

namespace UnityEngine.Advertisements {

	public class MetaData : Dictionary<string, object> {

		public string category;

		public MetaData(string category) {
			this.category = category;
		}

		public void Set(string key, object value) {
			this[key] = value;
		}
	}

	public static class Advertisement {

		public static MetaData metaData;

		public static void SetMetaData(MetaData data) {
			metaData = data;
			foreach(KeyValuePair<string, object> pair in data) {
				Console.WriteLine("Unity Ads " + data.category + " " + pair.Key + ": " + pair.Value);
			}
		}
	}
}
