/*
 * Contract for picking photos or videos asynchronously into MediaFile lists, raising one event per
 * file and one with the finished list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PhotoApp.Xtra.GalleryImagePicker
{
    public interface IMultiMediaPickerService
    {
        event EventHandler<MediaFile> OnMediaPicked;

        event EventHandler<IList<MediaFile>> OnMediaPickedCompleted;

        Task<IList<MediaFile>> PickPhotosAsync();

        Task<IList<MediaFile>> PickVideosAsync();

        void Clean();
    }
}
