using System;
using System.Reflection;
using Xamarin.Forms;

namespace CalneVel.Xtra
{
    /// <summary>
    /// Implementation des anderen Teils der ImageSource Klasse
    /// Stellt Ausgleichsmethoden für nicht vorhande Funktionen dar
    /// </summary>
    internal static class ImageSourcing
    {

        /// <summary>
        /// Erstellt eine ImagSource aus einer Ressource, da sonst kein Assembly gefunden wird.
        /// Durch die verwendung der Reflection erstellt kann das Assembly gefunden werden.
        /// </summary>
        /// <param name="source">Feldname der Ressource inklusive voller Namespace</param>
        public static ImageSource FromResource(string source) {
            // The assembly name is taken as the text before the first dot of the resource name, so
            // "App.Images.a.png" loads assembly "App". Any failure returns null instead of
            // throwing.
            try {
                Assembly assembly = Assembly.ReflectionOnlyLoad(source.Split(new string[] { "." }, StringSplitOptions.None)[0]);              
                return ImageSource.FromResource(source, assembly);
            }
            catch (Exception) { }
            return null;
        }
    }
}
