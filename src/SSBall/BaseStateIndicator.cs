using UnityEngine;

namespace SSBall
{
	/// <summary>
	/// Shows a mini-game's data and progress. Change with data shows the indicator; Hide hides it.
	/// </summary>
	public abstract class BaseStateIndicator<TData, TProgress> : MonoBehaviour
	{
		protected TData data;
		protected TProgress progress;

		public void Change(TData data, TProgress progress)
		{
			this.data = data;
			gameObject.SetActive(true);
			onDataChange();
			Change(progress);
		}

		public void Change(TProgress progress)
		{
			this.progress = progress;
			onProgressChange();
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		protected abstract void onDataChange();

		protected abstract void onProgressChange();
	}
}
