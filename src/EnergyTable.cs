using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace IRunner
{
	/// <summary>
	/// Holds the energy bar sprites and count.
	/// </summary>
	public class EnergyTable : Node
	{
		SpriteTile energyTable;
		SpriteTile energyNull;
		int energyCount;

		/// <summary>
		/// The fill grows over the empty bar, reaching its width at ADD_LIFE_COUNT pickups.
		/// </summary>
		public EnergyTable()
		{
			energyNull = Support.SpriteFromFile("/Application/assets/UI/energy_null.png");
			energyTable = Support.SpriteFromFile("/Application/assets/UI/energy.png");
			Position = new Vector2(300, 490);
			AddChild(energyNull);
			AddChild(energyTable);
			clearEnergy();
		}

		/// <summary>
		/// Counts one pickup; a full bar gives a life back and empties.
		/// </summary>
		public void addEnergy()
		{
			energyCount++;
			if (energyCount >= GameConfig.ADD_LIFE_COUNT)
			{
				Game.Instance.ui.addLife();
				clearEnergy();
				return;
			}
			energyTable.Scale = new Vector2((float)energyCount / GameConfig.ADD_LIFE_COUNT, 1);
		}

		public void clearEnergy()
		{
			energyCount = 0;
			energyTable.Scale = new Vector2(0, 1);
		}
	}
}
