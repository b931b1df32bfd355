/*
 * Holds one queued player command with its text and time.
 */
using System;

namespace VisageOpenAir
{
    public class Operation {
        public PlayerCommand command;
        public long timestamp;
        public String text;

        public Operation() {
        }
    }
}
