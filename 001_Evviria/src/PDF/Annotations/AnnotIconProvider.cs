/*
 * Bundles a caller's client object with seven callback delegates for annotation icons, all null at
 * first. Library.SetAnnotIconProvider hands the whole object to
 * Module1.FSPDF_AnnotUtil_SetIconProvider. The class only stores these values: it neither checks
 * that any delegate is set nor calls one itself.
 */
using System.Runtime.CompilerServices;

namespace Evviria.PDF.Annotations
{
    /// <summary>
    /// A class that provides the icon of annotation, the callback function point to the API provider.
    /// </summary>
    public sealed class AnnotIconProvider
    {
        /// <summary> Constructor. </summary>
        public AnnotIconProvider()
        {
            // These explicit nulls match the field defaults, so an unassigned callback stays null
            // until its setter is used.
            m_clientData = (object)null;
            m_releaseFunc = (ReleaseDelegate)null;
            m_getInfoFunc = (GetIconProviderInfoDelegate)null;
            m_hasIconFunc = (HasIconDelegate)null;
            m_canChangeColorFunc = (CanChangeColorDelegate)null;
            m_getIconFunc = (GetIconDelegate)null;
            m_setShadingColorFunc = (SetShadingColorDelegate)null;
            m_getDisplaySizeFunc = (GetDisplaySizeDelegate)null;
        }
       
        /// <summary>
        /// Stored and returned as is; nothing in this class reads it.
        /// </summary>
        private object m_clientData;
        /// <summary>
        /// Each setter replaces its delegate field outright, so assigning a property drops any
        /// callback set earlier instead of combining with it.
        /// </summary>
        private ReleaseDelegate m_releaseFunc;
        private GetIconProviderInfoDelegate m_getInfoFunc;
        private HasIconDelegate m_hasIconFunc;
        private CanChangeColorDelegate m_canChangeColorFunc;
        private GetIconDelegate m_getIconFunc;
        private SetShadingColorDelegate m_setShadingColorFunc;
        private GetDisplaySizeDelegate m_getDisplaySizeFunc;
        
             
        public object ClientData
        {
            get { return m_clientData; }
            set { m_clientData = value; }
        }
        /// <summary>
        /// Get the ReleaseFunc.
        /// </summary>
        public ReleaseDelegate ReleaseFunc
        {
            // Each getter returns the stored delegate, so null means that callback was never set.
            get { return m_releaseFunc; }
            set { m_releaseFunc = value; }
        }
        /// <summary>
        /// Get the GetInfoFunc.
        /// </summary>
        public GetIconProviderInfoDelegate GetInfoFunc
        {
            get { return m_getInfoFunc; }
            set { m_getInfoFunc = value; }
        }
        /// <summary>
        /// Get the HasIconFunc.
        /// </summary>
        public HasIconDelegate HasIconFunc
        {
            get { return m_hasIconFunc; }
            set { m_hasIconFunc = value; }
        }
        /// <summary>
        /// Get the CanChangeColorFunc.
        /// </summary>
        public CanChangeColorDelegate CanChangeColorFunc
        {
            get { return m_canChangeColorFunc; }
            set { m_canChangeColorFunc = value; }
        }
        /// <summary>
        /// Get the GetIconFunc.
        /// </summary>
        public GetIconDelegate GetIconFunc
        {
            get { return m_getIconFunc; }
            set { m_getIconFunc = value; }
        }
        /// <summary>
        /// Get the SetShadingColorFunc.
        /// </summary>
        public SetShadingColorDelegate SetShadingColorFunc
        {
            get { return m_setShadingColorFunc; }
            set { m_setShadingColorFunc = value; }
        }
        /// <summary>
        /// Get the GetDisplaySizeFunc.
        /// </summary>
        public GetDisplaySizeDelegate GetDisplaySizeFunc
        {
            get { return m_getDisplaySizeFunc; }
            set { m_getDisplaySizeFunc = value; }
        }

    }
}
