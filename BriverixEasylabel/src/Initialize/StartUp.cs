using Briverix.Easylabel.Language;

namespace Briverix.Easylabel.Initialize {
    /// <summary>
    /// initialize easylabel
    /// </summary>
    public class StartUp {
        //singleton instance of message strings
        public static MessageStrings MSGStrings;

        public StartUp() {
            StartEasy();
        }

        /// <summary>
        /// start easylabel
        /// </summary>
        public static bool StartEasy() {
            // create the message strings only once, so repeated startups keep the same shared
            // instance
            if (MSGStrings == null) {
                MSGStrings = new MessageStrings();
            }
            // always reports success
            return true;
        }
    }
}
