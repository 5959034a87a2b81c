/*
 * Stores the country, province and city as three separate ObscuredPrefs strings behind one lazily
 * created instance; each getter reads prefs on every call, so nothing is cached here.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The device's last known address. Each setter writes through to ObscuredPrefs and saves, so the
/// address is kept across starts.
/// </summary>
public class Location {

	private struct LocationKey {
		public const string nKeyCountry = "LocationCountry";
		public const string nKeyProvince = "LocationProvince";
		public const string nKeyCity = "LocationCity";
	}

	private static Location _instance = null;
	public static Location instance {
		get {
			if (_instance == null) {
				_instance = new Location();
			}
			return _instance;
		}
	}

	public string GetCountry() {
		// An empty string until a country has been set; the province and city getters work the
		// same way.
		return ObscuredPrefs.GetString(LocationKey.nKeyCountry, "");
	}

	public string GetProvince() {
		return ObscuredPrefs.GetString(LocationKey.nKeyProvince, "");
	}

	public string GetCity() {
		return ObscuredPrefs.GetString(LocationKey.nKeyCity, "");
	}

	public void SetCountry(string country) {
		// Each setter saves on its own, so setting all three parts saves three times.
		ObscuredPrefs.SetString(LocationKey.nKeyCountry, country);
		ObscuredPrefs.Save();
	}

	public void SetProvince(string province) {
		ObscuredPrefs.SetString(LocationKey.nKeyProvince, province);
		ObscuredPrefs.Save();
	}

	public void SetCity(string city) {
		ObscuredPrefs.SetString(LocationKey.nKeyCity, city);
		ObscuredPrefs.Save();
	}
}
