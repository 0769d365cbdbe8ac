// The wider pharmacy system's values for the running session that the parts read.
namespace GlobalData
{
    public static class GlobalVariables
    {
        /// <summary>
        /// The record id of the signed-in user; null when nobody is signed in.
        /// </summary>
        public static string UserRID;
    }
}
