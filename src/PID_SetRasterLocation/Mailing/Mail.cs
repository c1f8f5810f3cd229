/*
 * Declares an internal type constructed from a single string argument.
 */
namespace PID_SetRasterLocation.Mailing
{
    internal class Mail
    {
        public Mail(string _mailto)
        {
        }
    }
}
