namespace Brivavia.Email
{
    public class SmsHandler
    {
        /// <summary>
        /// Cell phone providers; "number/provider" entries carry the provider as its number.
        /// </summary>
        public enum enMobileProvider { Undefined = 0, ATT = 1, Verizon = 2, TMobile = 3, Sprint = 4 }
    }
}
