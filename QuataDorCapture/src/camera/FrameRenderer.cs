/*
 * Holds two private fields and no behavior; JointFinder derives from it.
 */
using QuataDor;

namespace QuataDorCapture.camera
{
    class FrameRenderer
    {
        private NPCameraFrame frame = null;
        private long frameCount = 0;
        public FrameRenderer()
        {
        }
    }
}
