/*
 * Static front for key-value storage that forwards every call to a single IPersistance, created on
 * first use as a PrefUnityPersistance backed by PlayerPrefs.
 */
namespace SSBall {
	using UnityEngine;

	public class PersistanceManager  {
		private static IPersistance _persistance;

		public static IPersistance Persistance 
		{
			get
			{
				if(_persistance == null) _persistance = new PrefUnityPersistance();
				return _persistance; 
			}
		}

		/// <summary>
		/// Returns defaultValue when id is absent; its runtime type also picks how a stored string
		/// is parsed.
		/// </summary>
		public static T Load<T>(string id, T defaultValue) {
			return Persistance.load<T>(id, defaultValue);
		}

		public static void Save<T>(string id, T data) {
			Persistance.save(id, data);
		}

		public static bool Exist(string id) {
			return Persistance.exist(id);
		}

		public static void DeleteKey(string id) {
			Persistance.deleteKey(id);
		}

		public static void DeleteAll() {
			Persistance.deleteAll();
		}
	}

}
