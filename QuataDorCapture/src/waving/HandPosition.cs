/*
 * Holds x and y coordinates of a hand with a private arrival time.
 */
using System;

namespace QuataDorCapture.waving
{
    struct HandPosition
    {
        public float x;
        public float y;
        private DateTime timeOfArrival;
    }
}
