/*
 * Provides one shared ProgressManager object that has no other members, and the private
 * constructor keeps other code from creating more.
 */
namespace Draderel.Data
{
    public class ProgressManager
    {
        private static readonly ProgressManager instance = new ProgressManager();

        private ProgressManager()
        {
        }

        public static ProgressManager Instance
        {
            get
            {
                return instance;
            }
        }
    }
}
