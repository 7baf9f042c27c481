/*
 * Exception whose ErrorMessage holds either the caller's text or a fixed default saying that no
 * active plan has enough remaining traffic for the file.
 */
using System.Windows.Forms;


namespace ObsaRex.Exceptions
{
    class AMNoAppropriatePlansException : AMException
    {
        #region Constructors
        
        public AMNoAppropriatePlansException(string message)
        {
            this.m_sErrorMessage = message;
        }

        public AMNoAppropriatePlansException()
        {
            this.m_sErrorMessage = "There are no any active BrivaVia service plans with sufficient residuary traffic size to process requested file.";
        }

        #endregion
    }
}
