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
	}
}
