/*
 * Holds mutable static tuning values for lives, speed-up intervals, movement and jumping.
 */
namespace IRunner
{
	public class GameConfig
	{
		public static int ADD_LIFE_COUNT = 120;
		public static int ADD_SPEED_COUNT = 50;
		public static float INITIAL_MOVE_SPEED = 8f;
		public static float PLAYER_JUMP_POWER = 21f;
	}
}
