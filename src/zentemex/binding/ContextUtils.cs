using Slash.Unity.DataBind.Core.Data;
using Slash.Unity.DataBind.Core.Presentation;
using Slash.Unity.DataBind.Foundation.Providers.Getters;
using UnityEngine;

namespace zentemex.binding
{
	public static class ContextUtils
	{
		/// <summary>
		/// The context of the object's nearest ContextHolder, from the object up (the object gets one
		/// when there is none); a holder that has no context yet is given a new one of the type
		/// asked for.
		/// </summary>
		public static T GetContext<T>(GameObject gameObject) where T : Context, new()
		{
			ContextHolder holder = gameObject.GetComponentInParent<ContextHolder>() ?? gameObject.AddComponent<ContextHolder>();
			if (holder.Context == null) {
				holder.Context = new T();
			}
			return (T)holder.Context;
		}

		public static T GetContext<T>(ContextGetter getter) where T : Context, new()
		{
			return GetContext<T>(getter.gameObject);
		}
	}
}
