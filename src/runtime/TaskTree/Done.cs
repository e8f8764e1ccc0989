/*
 * A shared IRunning that takes no time.
 */
namespace RALVALOR.Core.BehaviourTree
{
    public class Done : IRunning
    {
        public static readonly Done Instance = new Done();

        /// <summary>
        /// The private constructor keeps Instance the only object.
        /// </summary>
        private Done()
        {
        }

        public int Duration => 0;
    }
}
