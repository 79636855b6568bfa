using System;
using System.Threading.Tasks;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.Model.WebResponse;

namespace DocDrive_Windows.WebAPI
{
    /// <summary>
    /// Loads the bookshelf data for a form: the param call when online, else the copy kept in the
    /// session. onFinish then gets the BookShelfResponse, or null when there is nothing to show,
    /// on the form's UI thread.
    /// </summary>
    public class LoadBookShelfRequest : IDisposable
    {
        public delegate void FinishHandler(object sender);

        public event FinishHandler onFinish;

        public async Task Execute(CustomMetroForm context, bool online = true)
        {
            BookShelfResponse loaded = null;
            try
            {
                await BookshelfService.LoadBookAndBookShelf(context, data => loaded = data, (url, error) => { }, online);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            Action finish = () => onFinish?.Invoke(loaded);
            if (context != null && context.InvokeRequired)
                context.Invoke(finish);
            else
                finish();
        }

        public void Dispose()
        {
            onFinish = null;
        }
    }
}
