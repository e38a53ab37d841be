using Slash.Unity.DataBind.Core.Data;
using UnityEngine;

namespace kia.binding
{
	public static class ContextUtils
	{
		/// <summary>
		/// The context of the object's nearest ContextHolder (see zentemex.binding.ContextUtils).
		/// </summary>
		public static T GetContext<T>(GameObject gameObject) where T : Context, new()
		{
			return zentemex.binding.ContextUtils.GetContext<T>(gameObject);
		}
	}
}
