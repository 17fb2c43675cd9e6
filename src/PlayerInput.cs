/*
 * Holds jump and slide button flags as static state that other code sets and polls.
 */
using Sce.PlayStation.Core;


namespace IRunner
{
    public class PlayerInput
    {
        static bool _touchJumpButton = false;
        static public bool TouchJumpButton {
            get { return _touchJumpButton; }
            set { _touchJumpButton = value; }
        }
        
        static bool _downSlideButton = false;
        static public bool DownSlideButton {
            get { return _downSlideButton; }
            set { _downSlideButton = value; }
        }
        
    	/// <summary>
    	/// Consumes the flag, so a single set yields true once and then false until it is set
    	/// again.
    	/// </summary>
    	static public bool JumpButton(){
        	if(TouchJumpButton){ 
                TouchJumpButton = false;
        	    return true;
        	}
        	else return false;
        }

        /// <summary>
        /// Does not clear the flag, so it reports true on every call while the slide flag stays
        /// set. SlideButtonUp returns the opposite.
        /// </summary>
        static public bool SlideButtonDown(){
            if(DownSlideButton){
                DownSlideButton = true;
                return true;
            }
            else return false;
        }
        
        static public bool SlideButtonUp(){
            if(!DownSlideButton){
                DownSlideButton = false;
                return true;
            }
            else return false;
        }
        
        /// <summary>
        /// Clears both flags so no press carries over into a new run.
        /// </summary>
        static public void resetPlayer() {
            DownSlideButton = false;
            TouchJumpButton = false;
        }
    }
}
