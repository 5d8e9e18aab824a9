/*
 * Contract that asynchronously picks a picture and returns its stream.
 */
using System.IO;
using System.Threading.Tasks;

namespace PhotoApp.Xtra
{
    public interface IPicturePicker
    {
        Task<Stream> GetImageStreamAsync();
    }
}
