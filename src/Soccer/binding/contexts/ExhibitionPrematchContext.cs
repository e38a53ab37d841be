using Slash.Unity.DataBind.Core.Data;

namespace Soccer.binding.contexts
{
	public class ExhibitionPrematchContext : Context {

		private Property<int> energyCostProperty         = new Property<int>();

		/// <summary>
		/// Sets a default of 10 so bound views show a cost before anyone assigns one.
		/// </summary>
		public ExhibitionPrematchContext() : base()
		{
			this.EnergyCost = 10;
		}

		public int EnergyCost {
			get { return energyCostProperty.Value; }
			set { energyCostProperty.Value = value; }
		}

		/// <summary>
		/// The start button: the exhibition costs EnergyCost; with less energy it does not start.
		/// </summary>
		public void StartMatch()
		{
			Player player = GameManager.Instance.player;
			if (player.Energy < EnergyCost) {
				UnityEngine.Debug.Log("Not enough energy for an exhibition");
				return;
			}
			player.UpdateEnergy(-EnergyCost);
			MainMenuController.Instance.PlayMatch(false);
		}
	}
}
