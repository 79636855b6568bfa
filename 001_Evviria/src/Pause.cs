/*
 * Carries a client object and a NeedPauseNowFunc callback, both null until set. The class stores
 * them for callers to read and never invokes the delegate itself.
 */
using System;
namespace Evviria
{
    public sealed class Pause
    {
        
        private Object m_clientData;
        private NeedPauseNowDelegate m_needPauseNowFunc;
        public Pause()
        {
            m_clientData = (object)null;
            m_needPauseNowFunc = (NeedPauseNowDelegate)null;
        }
        public Object ClientData
        {
            get { return m_clientData; }
            set { m_clientData = value; }
        }
        public NeedPauseNowDelegate NeedPauseNowFunc
        {
            get { return m_needPauseNowFunc; }
            set { m_needPauseNowFunc = value; }
        }

    }
}
