using System.Threading.Tasks;
using NORRATEC.Mvvm.BaseObjects;
using Rg.Plugins.Popup.Pages;

namespace NORRATEC.Mvvm.Interfaces
{
	public interface IPopupService
	{

		/// <summary>
		/// Shows a popup that has already been built, with its initialization parameter.
		/// </summary>
		Task ShowPopupAsync<TPopup>(TPopup popupPage, object initializeParameter = null)
			where TPopup : PopupPage, INorratecPopupPage<object>;

        /// <summary>
        /// Builds the popup from constructorParameters, so they must match one of its constructors.
        /// </summary>
        Task ShowPopupAsync<TPopup>(object initializeParameter = null, params object[] constructorParameters)
            where TPopup : PopupPage, INorratecPopupPage<object>;

        /// <summary>
        /// Completes with the result the popup sets through its page completion source.
        /// </summary>
        Task<TOutput> ShowPopupAsync<TPopup, TOutput>(
            object initializeParameter = null, params object[] constructorParameters)
            where TPopup : PopupPage, INorratecPopupPage<TOutput>;

        /// <summary>
        /// The outer task finishes once the popup is shown; the inner one gives its result.
        /// </summary>
        Task<Task<TOutput>> BeginShowPopupAsync<TPopup, TOutput>(
            object initializeParameter = null, params object[] constructorParameters)
            where TPopup : PopupPage, INorratecPopupPage<TOutput>;

        /// <summary>
        /// Closes the open popup found by type.
        /// </summary>
        Task ClosePopupAsync<TPopup>(bool animate = true)
            where TPopup : PopupPage, INorratecPopupPage;

        Task ClosePopupAsync<TPopup>(TPopup popupPage, bool animate = true)
            where TPopup : PopupPage, INorratecPopupPage;
    }
}
