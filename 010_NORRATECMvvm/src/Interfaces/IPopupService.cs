using System;
using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces.Abstractions;

namespace NORRATEC.Mvvm.Interfaces
{
	public interface IPopupService
	{
		/// <summary>
		/// Shows the popup the factory builds.
		/// </summary>
		Task ShowPopupAsync<TPopup, TViewModel>(Func<TPopup> popupFactory)
			where TPopup : NorratecPopupPageBase<TViewModel, object>
			where TViewModel : class, INorratecCommonPopupViewModel;

		/// <summary>
		/// Resolves the popup with its view model and shows it until it closes.
		/// </summary>
		Task ShowPopupAsync<TPopup, TViewModel>()
			where TPopup : NorratecPopupPageBase<TViewModel, object>
			where TViewModel : class, INorratecCommonPopupViewModel;

		Task ShowPopupAsync<TPopup, TViewModel, TParam>(TParam initializeParameter = default)
			where TPopup : NorratecPopupPageBase<TViewModel, object>
			where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam>;

		/// <summary>
		/// Completes with the result the popup closes with.
		/// </summary>
		Task<TOutput> ShowPopupAsync<TPopup, TViewModel, TParam, TOutput>(TParam initializeParameter = default)
			where TPopup : NorratecPopupPageBase<TViewModel, TOutput>
			where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam>;

		Task<TOutput> ShowPopupAsync<TPopup, TViewModel, TOutput>()
			where TPopup : NorratecPopupPageBase<TViewModel, TOutput>
			where TViewModel : class, INorratecCommonPopupViewModel;

		/// <summary>
		/// Shows a popup that has already been built.
		/// </summary>
		Task<TOutput> ShowPopupAsync<TPopup, TViewModel, TParam, TOutput>(TPopup popupPage, TParam initializeParameter = default)
			where TPopup : NorratecPopupPageBase<TViewModel, TOutput>
			where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam>;

		/// <summary>
		/// The outer task finishes once the popup is shown; the returned function waits for its
		/// result and closes it.
		/// </summary>
		Task<Func<Task<TOutput>>> BeginShowPopupAsync<TPopup, TViewModel, TParam, TOutput>(
			TParam initializeParameter = default,
			CancellationToken cancellationToken = default,
			bool cancelResultTask = true)
			where TPopup : NorratecPopupPageBase<TViewModel, TOutput>
			where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam>;

		Task<Func<Task<TOutput>>> BeginShowPopupAsync<TPopup, TOutput>(CancellationToken cancellationToken = default, bool cancelResultTask = true)
			where TPopup : NorratecPopupPageBase<TOutput>;

		/// <summary>
		/// Closes the open popup found by type.
		/// </summary>
		Task ClosePopupAsync<TPopup>(bool animate = true)
			where TPopup : NorratecPopupPageBase;

		Task ClosePopupAsync<TPopup>(TPopup popupPage, bool animate = true)
			where TPopup : NorratecPopupPageBase;

		Task CloseAllPopupsAsync(bool animate = true);
	}
}
