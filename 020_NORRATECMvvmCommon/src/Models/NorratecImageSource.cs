/*
 * Holds an image address as a bindable Uri, raising change notification through SetProperty
 * whenever the address is replaced.
 */
using NORRATEC.Extensions;
using NORRATEC.Extensions.BaseObjects;
using System;

namespace NORRATEC.Mvvm.Common.Models
{
    public class NorratecImageSource : NotifyPropertyChanged
    {
        private Uri _url;

        #region Properties

        public Uri Url
        {
            get => _url;
            set => SetProperty(ref _url, value);
        }

        #endregion

        #region Constructors

        public NorratecImageSource()
        {
        }

        public NorratecImageSource(Uri url)
        {
            Url = url;
        }

        /// <summary>
        /// A null string stays null through the ?. operator; any other string is passed to ToUri
        /// with UriKind.Absolute before reaching the Uri constructor.
        /// </summary>
        public NorratecImageSource(string url) : this(url?.ToUri(UriKind.Absolute))
        {
        }

        #endregion
    }
}
