using System;

namespace Evviria.PDF.Annotations
{
    /// <summary>
    /// Information of icon provider.
    /// </summary>
    public sealed class IconProviderInfo
    {
        private string m_idName;
        private UInt32 m_version;

        /// <summary> Get the identify name.</summary>
        public string IDName
        {
            get { return m_idName; }
            set { m_idName = value; }
        }

        /// <summary> Get the version. </summary>
        public UInt32 Version
        {
            get { return m_version; }
            set { m_version = value; }
        }
    }
}
