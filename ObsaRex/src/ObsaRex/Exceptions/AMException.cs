/*
 * Abstract base for the program's exceptions, exposing a numeric code and a message that
 * subclasses fill in through the protected message field.
 */
using System;
using System.Windows.Forms;


namespace ObsaRex.Exceptions
{
    abstract class AMException : System.Exception
    {
        #region Constructors
        
        protected AMException()
            : base()
        {
        }

        #endregion

        #region Properties

        public int ErrorCode
        {
            get { return this.m_iErrorCode; }
        }

        /// <summary>
        /// Separate from Exception.Message, which the parameterless base() call leaves at its
        /// default text.
        /// </summary>
        public virtual string ErrorMessage
        {
            get { return this.m_sErrorMessage; }
        }

        #endregion

        #region Data members
        
        /// <summary>
        /// Private with no setter, so ErrorCode reads -1 for every subclass.
        /// </summary>
        int m_iErrorCode = -1;
        protected string m_sErrorMessage = "";

        #endregion
    }
}
