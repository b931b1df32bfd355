using QuataDor;

using QuataDorCapture.drawings;

namespace QuataDorCapture.camera
{
    /// <summary>
    /// Single shared manager; the first camera that arrives is opened and started, the second is
    /// only kept.
    /// </summary>
    class CameraManager
    {
        private NPCameraCollectionClass cameras;
        public NPCamera cameraOne = null;
        public NPCamera cameraTwo = null;
        private static CameraManager manager = null;

        private CameraManager()
        {
            cameras = new NPCameraCollectionClass();
            cameras.DeviceArrival += new _INPCameraCollectionEvents_DeviceArrivalEventHandler(this.cameras_DeviceArrival);
            cameras.DeviceRemoval += new _INPCameraCollectionEvents_DeviceRemovalEventHandler(this.cameras_DeviceRemoval);
            cameras.Enum();
        }

        /*
         * Creates the only instance of cameraManager
         */
        public static CameraManager getInstance()
        {
            if (manager == null)
            {
                manager = new CameraManager();
            }
            return manager;
        }
        /*
         * Actions triggered by the addition of a new camera
         * if there aren't already two cameras, then the new one
         *  is kept; the first one is opened and started
         */
        private void cameras_DeviceArrival(NPCamera pCamera)
        {
            // Only cameraOne is opened and started; a later arrival is ignored once both slots are
            // filled.
            if (cameraOne == null)
            {
                cameraOne = pCamera;
                cameraOne.Open();
                cameraOne.Start();
            }
            else
                if (cameraTwo == null)
                {
                    cameraTwo = pCamera;
                }
        }

        /*
         * Trigered when a camera is removed, if it is one of the two using,
         * then it is closed
         */
        private void cameras_DeviceRemoval(NPCamera pCamera)
        {
            // Matching by serial number, so a removed device clears whichever slot held it.
            if (cameraOne != null && cameraOne.SerialNumber == pCamera.SerialNumber)
            {
                cameraOne.Stop();
                cameraOne.Close();
                cameraOne = null;
            }
            if (cameraTwo != null && cameraTwo.SerialNumber == pCamera.SerialNumber)
            {
                cameraTwo = null;
            }
        }

        /*
         * Closes the Cameras we are using
         */
        internal void closeCameras()
        {
            // Both cameras are stopped and closed.
            if (cameraOne != null)
            {
                cameraOne.Stop();
                cameraOne.Close();
            }
            if (cameraTwo != null)
            {
                cameraTwo.Stop();
                cameraTwo.Close();
            }
            cameraOne = null;
            cameraTwo = null;
            cameras = null;
        }

    }
}
