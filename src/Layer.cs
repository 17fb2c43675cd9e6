/*
 * Plain node used to group the scene's drawing layers.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace IRunner
{
    public class Layer : Node
    {
        public Layer()
        {

        }
    } // class Layer
}
