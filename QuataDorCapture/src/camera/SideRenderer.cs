/*
 * Has only an empty constructor, with no state or behavior.
 */
using QuataDor;

namespace QuataDorCapture.camera
{
    class SideRenderer
    {
        #region METHODS
        public SideRenderer ()
        {
        }
        #endregion
    }
}
