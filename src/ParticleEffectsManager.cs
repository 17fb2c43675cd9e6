namespace IRunner
{
	/// <summary>
	/// Created with each run; nothing in the game asks it for anything yet.
	/// </summary>
	public class ParticleEffectsManager
	{
	}
}
