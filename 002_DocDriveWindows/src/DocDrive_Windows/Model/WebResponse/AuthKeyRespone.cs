/*
 * Data holder with a single lowercase authkey string property.
 */
namespace DocDrive_Windows.Model.WebResponse
{
    public class AuthKeyRespone
    {
        public string authkey { get; set; }
    }
}
