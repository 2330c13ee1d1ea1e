using Microsoft.Xna.Framework;

namespace Project_Exceed
{
    /// <summary>
    /// Accumulates elapsed game time in milliseconds and reports when it reaches maxTime.
    /// </summary>
    class Timer
    {
        /// <summary>
        /// spent time and maximum time to wait until update return true
        /// </summary>
        double t, maxTime;


        /// <summary>
        /// create new timer
        /// </summary>
        /// <param name="maxTime">
        /// spent time until update return true
        /// </param>
        public Timer(double maxTime)
        {
            this.maxTime = maxTime;
            t = 0;
        }
        
        /// <summary>
        /// update the time
        /// </summary>
        /// <param name="gameTime"></param>
        /// <returns>
        /// if spentTime is equal or greater than maxTime. <br/>
        /// this function will return true otherwise false.
        /// </returns>
        public bool update(GameTime gameTime)
        {
            // For example, with maxTime 500 and 16.67 ms frames, update first returns true on the
            // 30th call. A maxTime of 0 or less returns true on the first call.
            t += gameTime.ElapsedGameTime.TotalMilliseconds;

            return t >= maxTime;
        }
        
        public double time {
            get { return t; }
            // Assigning restarts the timer: elapsed time goes back to 0 and the assigned value
            // becomes the new maxTime.
            set { t = 0; maxTime = value; }
        }
    }
}
