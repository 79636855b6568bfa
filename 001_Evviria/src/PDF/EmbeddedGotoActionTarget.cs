/*
 * Describes one step of an embedded go-to path and links to the next step through a private
 * reference, forming a singly linked chain. Each node may own a native memory block held in
 * pointer. Release walks from this node to the end of the chain, freeing each non-zero block and
 * resetting the fields. GetNext, SetNext and Release set the shared last-error code to success, so
 * Library.GetLastError reports success after them.
 */
using System;

namespace Evviria.PDF
{
    /// <summary>
    /// A target of an embedded go-to action. Targets may be chained.
    /// </summary>
    public sealed class EmbeddedGotoActionTarget
    {
        private string m_relationship;
        private string m_fileName;
        private string m_destName;
        private string m_annotName;
        private int m_pageIndex;
        private int m_annotIndex;
        private Int64 m_pTargetData;
        /// <summary>
        /// This is the only link in the chain, reached through GetNext and SetNext rather than a
        /// property.
        /// </summary>
        private EmbeddedGotoActionTarget NextTarget;

        public EmbeddedGotoActionTarget(string relationship, string filename, string destname, string annotname, int pageindex, int annotindex)
        {
            m_relationship = relationship;
            m_fileName = filename;
            m_destName = destname;
            m_annotName = annotname;
            m_pageIndex = pageindex;
            m_annotIndex = annotindex;
            m_pTargetData = 0;
            NextTarget = null;
        }

        /// <summary>
        /// An index of -1 and null strings mark an empty target; Release returns a node to this
        /// same state.
        /// </summary>
        public EmbeddedGotoActionTarget()
        {
            m_relationship = null;
            m_fileName = null;
            m_destName = null;
            m_annotName = null;
            m_pageIndex = -1;
            m_annotIndex = -1;
            m_pTargetData = 0;
            NextTarget = null;
        }

        /// <summary>
        /// Release this target and all targets chained after it.
        /// </summary>
        /// <returns>Always true.</returns>
        public bool Release()
        {
            // The tail is released before this node: releasing A in A→B→C calls B.Release, which
            // calls C.Release, and only then does A free its own block.
            EmbeddedGotoActionTarget next = NextTarget;
            if (next != null)
            {
                next.Release();
            }
            // Unlinking each node after its tail is released leaves every node in the chain
            // detached.
            NextTarget = null;
            Int64 data = m_pTargetData;
            // A zero value means no native block is owned, so nothing is freed. Zeroing the field
            // afterwards keeps a second Release from freeing the same block again.
            if (data != 0)
            {
                Module1.FSCRT_Memory_Free(data);
            }
            m_pTargetData = 0;
            m_annotIndex = -1;
            m_annotName = null;
            m_destName = null;
            m_fileName = null;
            m_pageIndex = -1;
            m_relationship = null;
            Module1.Util_SetErrorCodeFromGSDK(0);
            return true;
        }

        /// <summary>
        /// Get the next target in the chain.
        /// </summary>
        public EmbeddedGotoActionTarget GetNext()
        {
            Module1.Util_SetErrorCodeFromGSDK(0);
            return NextTarget;
        }

        /// <summary>
        /// Set the next target in the chain.
        /// </summary>
        public void SetNext(EmbeddedGotoActionTarget next)
        {
            // The previously linked target is not released here, so replacing a link leaves the
            // old tail's native memory to be released separately.
            Module1.Util_SetErrorCodeFromGSDK(0);
            NextTarget = next;
        }

        public string Relationship
        {
            get { return m_relationship; }
            set { m_relationship = value; }
        }

        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        public string DestName
        {
            get { return m_destName; }
            set { m_destName = value; }
        }

        public string AnnotName
        {
            get { return m_annotName; }
            set { m_annotName = value; }
        }

        public int PageIndex
        {
            get { return m_pageIndex; }
            set { m_pageIndex = value; }
        }

        public int AnnotIndex
        {
            get { return m_annotIndex; }
            set { m_annotIndex = value; }
        }

        /// <summary>
        /// Get/Set the custom data pointer
        /// </summary>
        public Int64 pointer
        {
            get { return m_pTargetData; }
            set { m_pTargetData = value; }
        }
    }
}
