// Stand-in for FFImageLoading.Svg.Forms.SvgCachedImage, FFImageLoading.Work and
// FFImageLoading.Transformations.TintTransformation: it resolves "resource://NAME?assembly=ASM"
// to that assembly's embedded resource and reads it. It draws nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace FFImageLoading.Work
{
    public interface ITransformation
    {
        string Key { get; }
    }

    /// <summary>What one load works on: the source as given and the transformations at that time.</summary>
    public class TaskParameter
    {
        public TaskParameter(string source, IList<ITransformation> transformations)
        {
            Source = source;
            Transformations = transformations.ToList();
        }

        public string Source { get; }
        public List<ITransformation> Transformations { get; }
    }
}

namespace FFImageLoading.Transformations
{
    public class TintTransformation : Work.ITransformation
    {
        public string HexColor { get; set; }
        public bool EnableSolidColor { get; set; }
        public string Key => $"TintTransformation,{HexColor},{EnableSolidColor}";
    }
}

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(string), typeof(SvgCachedImage), null, propertyChanged: (b, o, n) => ((SvgCachedImage)b).ReloadImage());
        public static readonly BindableProperty AspectProperty = BindableProperty.Create(nameof(Aspect), typeof(Aspect), typeof(SvgCachedImage), Aspect.AspectFit);

        public string Source
        {
            get { return (string)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public Aspect Aspect
        {
            get { return (Aspect)GetValue(AspectProperty); }
            set { SetValue(AspectProperty, value); }
        }

        public bool DownsampleToViewSize { get; set; }

        public List<Work.ITransformation> Transformations { get; set; } = new List<Work.ITransformation>();

        /// <summary>The SVG text of the last load that succeeded.</summary>
        public string SvgData { get; private set; }

        public event EventHandler Success;
        public event EventHandler<Exception> Error;

        protected virtual void SetupOnBeforeImageLoading(Work.TaskParameter imageLoader)
        {
        }

        /// <summary>
        /// Reads at once on the calling thread, so Success or Error has been raised before this
        /// returns; the library loads in the background and reports later.
        /// </summary>
        public void ReloadImage()
        {
            if (string.IsNullOrEmpty(Source))
                return;
            SetupOnBeforeImageLoading(new Work.TaskParameter(Source, Transformations));
            try
            {
                SvgData = Read(Source);
                Success?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                SvgData = null;
                Error?.Invoke(this, e);
            }
        }

        private static string Read(string source)
        {
            const string scheme = "resource://";
            string[] parts = source.Substring(scheme.Length).Split('?');
            string assemblyName = parts.Skip(1).SelectMany(x => x.Split('&')).Where(x => x.StartsWith("assembly=")).Select(x => x.Substring(9)).First();
            Assembly assembly = Assembly.Load(new AssemblyName(assemblyName));
            string resource = assembly.GetManifestResourceNames().First(x => x == parts[0]);
            using (var reader = new StreamReader(assembly.GetManifestResourceStream(resource)))
                return reader.ReadToEnd();
        }
    }
}
