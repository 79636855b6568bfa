namespace DocDrive_Windows.Utils
{
    public static class GestureUtils
    {
        /// <summary>
        /// Keeps a scroll offset computed from a pan gesture inside 0..maximum.
        /// </summary>
        public static int CheckPointScroll(int offset, int maximum)
        {
            if (offset < 0)
            {
                return 0;
            }
            if (offset > maximum)
            {
                return maximum;
            }
            return offset;
        }
    }
}
