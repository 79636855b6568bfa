using System;
namespace Evviria
{
    public sealed class SignatureHandler
    {
        // member field
        private Object m_clientData;
        private StartCalcDigestDelegate m_startCalcDigestFunc;
        private ContinueCalcDigestDelegate m_continueCalcDigestFunc;
        private FinishCalcDigestDelegate m_finishCalcDigestFunc;
        private SignDelegate m_signFunc;
        private VerifyDelegate m_verifyFunc;
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SignatureHandler()
        {
            m_clientData = (object)null;
            m_startCalcDigestFunc = (StartCalcDigestDelegate)null;
            m_continueCalcDigestFunc = (ContinueCalcDigestDelegate)null;
            m_finishCalcDigestFunc = (FinishCalcDigestDelegate)null;
            m_signFunc = (SignDelegate)null;
            m_verifyFunc = (VerifyDelegate)null;
        }
        /// <summary> Get the m_clientData field. </summary>
        public Object ClientData
        {
            get { return m_clientData; }
            set { m_clientData = value; }
        }
        /// <summary> Get the m_startCalcDigestFunc field. </summary>
        public StartCalcDigestDelegate StartCalcDigestFunc
        {
            get { return m_startCalcDigestFunc; }
            set { m_startCalcDigestFunc = value; }
        }
        /// <summary> Get the m_continueCalcDigestFunc field. </summary>
        public ContinueCalcDigestDelegate ContinueCalcDigestFunc
        {
            get { return m_continueCalcDigestFunc; }
            set { m_continueCalcDigestFunc = value; }
        }
        /// <summary> Get the m_finishCalcDigestFunc field. </summary>
        public FinishCalcDigestDelegate FinishCalcDigestFunc
        {
            get { return m_finishCalcDigestFunc; }
            set { m_finishCalcDigestFunc = value; }
        }
        /// <summary> Get the m_signFunc field. </summary>
        public SignDelegate SignFunc
        {
            get { return m_signFunc; }
            set { m_signFunc = value; }
        }
        /// <summary> Get the m_verifyFunc field. </summary>
        public VerifyDelegate VerifyFunc
        {
            get { return m_verifyFunc; }
            set { m_verifyFunc = value; }
        }

    }
}
