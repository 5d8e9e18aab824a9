// Stand-in for Syncfusion's image editor (Syncfusion.SfImageEditor.XForms) and its licence
// registration (Syncfusion.Licensing). The editor holds the bytes of the image that Source names
// and the edits made on it; it draws nothing. An edit is the image as the drawing surface leaves
// it (AddEdit); Undo drops the last edit, Reset drops all. Save hands the current image to
// ImageSaving; unless cancelled, the image is also kept in the phone's album (Pictures below the
// app data folder of the Xamarin.Essentials stand-in).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Resources;
using System.Threading;
using Xamarin.Forms;

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        /// <summary>Takes the key as given: it checks nothing and unlocks nothing.</summary>
        public static void RegisterLicense(string licenseKey)
        {
        }
    }
}

namespace Syncfusion.SfImageEditor.XForms
{
    /// <summary>Resources of the editor's own texts.</summary>
    public static class ImageEditorResourceManager
    {
        public static ResourceManager Manager { get; set; }
    }

    public class ToolbarItem
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public ImageSource Icon { get; set; }
        public double IconHeight { get; set; }
    }

    public class HeaderToolbarItem : ToolbarItem
    {
    }

    public class FooterToolbarItem : ToolbarItem
    {
    }

    public class ToolbarItemSelectedEventArgs : EventArgs
    {
        public ToolbarItem ToolbarItem { get; internal set; }

        /// <summary>True keeps the editor from running its own action for the item.</summary>
        public bool Cancel { get; set; }
    }

    public class ImageSavingEventArgs : EventArgs
    {
        /// <summary>The current image, read from position 0.</summary>
        public Stream Stream { get; internal set; }

        /// <summary>True keeps the image out of the phone's album.</summary>
        public bool Cancel { get; set; }
    }

    public class ToolbarSettings
    {
        /// <summary>
        /// The default toolbar: the footer tools, then the header items Reset, Undo, Redo and Save.
        /// </summary>
        public ObservableCollection<ToolbarItem> ToolbarItems { get; } = new ObservableCollection<ToolbarItem>
        {
            new FooterToolbarItem { Name = "Text", Text = "Text" },
            new FooterToolbarItem { Name = "Path", Text = "Path" },
            new FooterToolbarItem { Name = "Shape", Text = "Shape" },
            new FooterToolbarItem { Name = "Transform", Text = "Transform" },
            new HeaderToolbarItem { Name = "Reset", Text = "Reset" },
            new HeaderToolbarItem { Name = "Undo", Text = "Undo" },
            new HeaderToolbarItem { Name = "Redo", Text = "Redo" },
            new HeaderToolbarItem { Name = "Save", Text = "Save" },
        };

        public double HeaderToolbarHeight { get; set; } = 50;

        public event EventHandler<ToolbarItemSelectedEventArgs> ToolbarItemSelected;

        internal bool RaiseSelected(ToolbarItem item)
        {
            var args = new ToolbarItemSelectedEventArgs { ToolbarItem = item };
            ToolbarItemSelected?.Invoke(this, args);
            return !args.Cancel;
        }
    }

    public class SfImageEditor : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(SfImageEditor), null,
            propertyChanged: (editor, oldValue, newValue) => ((SfImageEditor)editor).Load((ImageSource)newValue));

        private byte[] _original;
        private readonly List<byte[]> _edits = new List<byte[]>();

        public ToolbarSettings ToolbarSettings { get; } = new ToolbarSettings();

        public bool EnableAutoSelectText { get; set; }

        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        /// <summary>The image as it stands now: the last edit, else the loaded image (null before one is loaded).</summary>
        public byte[] CurrentImage => _edits.Count > 0 ? _edits[_edits.Count - 1] : _original;

        public event EventHandler<ImageSavingEventArgs> ImageSaving;

        /// <summary>An edit made on the image: the image as the drawing surface leaves it.</summary>
        public void AddEdit(byte[] editedImage)
        {
            if (_original == null)
                throw new InvalidOperationException("No image loaded");
            _edits.Add(editedImage);
        }

        public void Undo()
        {
            if (_edits.Count > 0)
                _edits.RemoveAt(_edits.Count - 1);
        }

        public void Reset() => _edits.Clear();

        /// <summary>Raises ImageSaving with the current image; uncancelled, the image goes into the album too.</summary>
        public void Save()
        {
            byte[] image = CurrentImage;
            if (image == null)
                return;
            var args = new ImageSavingEventArgs { Stream = new MemoryStream(image, false) };
            ImageSaving?.Invoke(this, args);
            if (!args.Cancel)
            {
                string album = Directory.CreateDirectory(Path.Combine(Xamarin.Essentials.AppData.Folder, "Pictures")).FullName;
                File.WriteAllBytes(Path.Combine(album, $"IMG_{DateTime.Now:yyyyMMdd_HHmmssfff}.jpg"), image);
            }
        }

        /// <summary>
        /// A tap on a shown toolbar item: ToolbarItemSelected first, then, unless cancelled, the
        /// editor's own action for Reset, Undo and Save. The tools draw nothing here.
        /// </summary>
        public void TapToolbarItem(ToolbarItem item)
        {
            if (!ToolbarSettings.ToolbarItems.Contains(item) || !ToolbarSettings.RaiseSelected(item))
                return;
            switch (item.Name)
            {
                case "Reset": Reset(); break;
                case "Undo": Undo(); break;
                case "Save": Save(); break;
            }
        }

        private void Load(ImageSource source)
        {
            _edits.Clear();
            _original = null;
            if (source is FileImageSource file && File.Exists(file.File))
                _original = File.ReadAllBytes(file.File);
            else if (source is StreamImageSource stream)
            {
                using (Stream s = stream.Stream(CancellationToken.None).GetAwaiter().GetResult())
                using (var ms = new MemoryStream())
                {
                    s?.CopyTo(ms);
                    _original = s == null ? null : ms.ToArray();
                }
            }
        }
    }
}
