/*
 * Copies the four fields of a guest bookshelf response into a regular BookShelfResponse.
 */
using DocDrive_Windows.Model.WebResponse;


namespace DocDrive_Windows.WebAPI
{
    public class JsonParser
    {
        public static BookShelfResponse GetBookShelfResponse(BookShelfResponseGuest guest)
        {
            return new BookShelfResponse
            {
                guest = guest.guest,
                param = guest.param,
                shelves = guest.shelves,
                docs = guest.docs
            };
        
        }
    }
}
