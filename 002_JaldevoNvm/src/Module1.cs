namespace Jaldevo.Nvm
{
    internal class Module1
    {
        /// <summary>
        /// Private and static, so only Module1's own code can call ecm, without needing an
        /// instance.
        /// </summary>
        private static void ecm()
        {
        }
    }
}
