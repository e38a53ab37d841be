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
	}
}
