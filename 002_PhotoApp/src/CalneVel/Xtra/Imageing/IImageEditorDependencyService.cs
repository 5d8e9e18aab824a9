/*
 * Contract that changes image orientation from a stream or a path; both overloads return a Stream,
 * and OverwriteAngel is optional.
 */
using System.IO;
using Xamarin.Forms;

namespace CalneVel.Xtra.Imageing
{
    public interface IImageEditorDependencyService
    {
        Stream ChangeOrientation(Stream stream, int? OverwriteAngel = null);

        Stream ChangeOrientation(string filepath, int? OverwriteAngel = null);
    }
}
