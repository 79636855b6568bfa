/*
 * Plain holder pairing a Start value with a Count, without validating either.
 */
namespace DocDrive_Windows.Model
{
    public class SearchPage
    {
        public int Start { get; set; }
        public int Count { get; set; }
    }
}
