using System.Collections.Generic;
using System.Diagnostics;

namespace Dodge2
{
    class Profiler
    {
        string name;
        double elapsedTime;
        Stopwatch stopwatch;
        public double lastDuration;

        public static List<Profiler> AllProfilers = new List<Profiler>();

        // Creates a profiler with a specific name and adds it to our list of all profilers.
        public Profiler( string name )
        {
            this.name = name;

            // Every instance stays in this static list for the life of the program, so create
            // profilers once rather than per frame.
            AllProfilers.Add(this);
        }

        // Starts running the timer.
        public void Start()
        {
            stopwatch = Stopwatch.StartNew();
        }

        // Stops the timer and accumulates the amount of time spent between Start and Stop.
        public void Stop()
        {
            // Stop must follow Start, since stopwatch is null until Start first runs; repeated
            // Start/Stop pairs add up until Print clears them.
            elapsedTime += stopwatch.Elapsed.TotalSeconds;
        }

        // Prints the accumulated time using the provided total accumulation time, and normalizes the amount of time so that it represents the average amount of time spent per frame.
        // This also resets the elapsedTime back to zero.
        public void Print( double totalTime )
        {
            // Assumes totalTime is in seconds of 60 frames each, so dividing by it and by 60 gives
            // seconds per frame; times 1000 gives milliseconds. Example: 1.2 s accumulated over 2
            // s gives 1.2 / 2 / 60 * 1000 = 10 ms per frame.
            lastDuration = ( elapsedTime / totalTime / 60.0 ) * 1000;
            elapsedTime = 0;
        }
    }
}
