// Stand-in for FFImageLoading.Svg.Forms (FFImageLoading.Svg.Forms.SvgImageSource): an image
// source over an SVG file embedded in an assembly. The SVG is handed over as it is stored;
// drawing it is the renderer's part.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgImageSource : StreamImageSource
    {
        /// <summary>
        /// The resource is found by its full manifest name, or else by the end of it (for example
        /// "CountryFlags.au.svg" finds "NORRATEC.Mvvm.CountryFlags.au.svg"). A name that matches
        /// nothing gives a source whose stream is null, as a missing file does.
        /// </summary>
        public static SvgImageSource FromResource(string resource, Assembly resolvingAssembly = null)
        {
            var assembly = resolvingAssembly ?? Assembly.GetCallingAssembly();
            var manifestName = assembly.GetManifestResourceNames()
                .FirstOrDefault(name => name == resource)
                ?? assembly.GetManifestResourceNames().FirstOrDefault(name => name.EndsWith("." + resource, StringComparison.Ordinal));

            return new SvgImageSource
            {
                Stream = _ => Task.FromResult<Stream>(manifestName == null ? null : assembly.GetManifestResourceStream(manifestName))
            };
        }
    }
}
