namespace SSBall {
	using UnityEngine;
	using System;

	public class PrefUnityPersistance : IPersistance {
		public T load<T>(string id, T defaultValue) {
			if(!exist(id)) return defaultValue;
			string value = PlayerPrefs.GetString(id);
			// When the key exists, defaultValue must not be null, because its runtime type picks
			// the format. Convertible value types are parsed with Convert, for example "5" to 5,
			// and enums by name; other types are read as JsonUtility JSON.
			if(defaultValue.GetType().IsValueType && defaultValue is IConvertible) return (T) (defaultValue is Enum ? Enum.Parse(typeof(T), value) : Convert.ChangeType(value, typeof(T)));
			return JsonUtility.FromJson<T>(value);
		}

		public void save<T>(string id, T data) {
			// Must mirror load: convertible value types are stored as a Convert string, all others
			// as JSON.
			PlayerPrefs.SetString(id, (data.GetType().IsValueType && data is IConvertible)? (string) Convert.ChangeType(data, typeof(string)) : JsonUtility.ToJson(data) );
		}
		
		public bool exist(string id) {
			return PlayerPrefs.HasKey(id);
		}

		public void deleteKey(string id) {
			PlayerPrefs.DeleteKey(id);
		}

		public void deleteAll() {
			PlayerPrefs.DeleteAll();
		}
	}
}
