/*
 * Shows, awaits and closes popup pages on a popup navigation stack, optionally initializing their
 * view models with a parameter and returning a typed result. Every show request goes through
 * TryPushPopupAsync: the semaphore provider first decides whether the popup may appear, then the
 * page is built, initialized and pushed. The result is exposed as a delegate that waits for the
 * page's closing task and then closes the page. PopPopupAsync is the single removal path, used by
 * every close method: it notifies the semaphore provider and disposes the page and its view model.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NORRATEC.DependencyInjection.Abstractions;
using NORRATEC.Extensions.Flow;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Abstractions;
using NORRATEC.Services.Helpers;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using IInitialize = NORRATEC.Mvvm.Interfaces.IInitialize;
using NORRATEC.Extensions.Interfaces;

namespace NORRATEC.Services
{
	public sealed class PopupService : IPopupService
	{
		public PopupService
		(
			IPopupNavigation popupNavigation,
			IViewModelService viewModelService,
			INorratecServiceProvider serviceProvider,
			INorratecDispatcher dispatcher,
			ILogger logger,
			PopupSemaphoresProvider popupSemaphoresProvider
			)
		{
			_popupNavigation = popupNavigation;
			_viewModelService = viewModelService;
			_serviceProvider = serviceProvider;
			_dispatcher = dispatcher;
			_logger = logger;
			_popupSemaphoresProvider = popupSemaphoresProvider;
		}

		public async Task ShowPopupAsync<TPopup, TViewModel>(Func<TPopup> popupFactory) where TPopup : NorratecPopupPageBase<TViewModel, object> where TViewModel : class, INorratecCommonPopupViewModel
		{
			await InternalShowPopupAsync<TPopup, object, object>(popupFactory: popupFactory);
		}

		public async Task ShowPopupAsync<TPopup, TViewModel>() where TPopup : NorratecPopupPageBase<TViewModel, object> where TViewModel : class, INorratecCommonPopupViewModel
		{
			await ShowPopupAsync<TPopup, TViewModel, object>();
		}

		public async Task ShowPopupAsync<TPopup, TViewModel, TParam>(TParam initializeParameter = default) where TPopup : NorratecPopupPageBase<TViewModel, object> where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam>
		{
			await InternalShowPopupAsync<TPopup, TViewModel, TParam, object>(initializeParameter);
		}

		public async Task<TOutput> ShowPopupAsync<TPopup, TViewModel, TParam, TOutput>(TParam initializeParameter = default) where TPopup : NorratecPopupPageBase<TViewModel, TOutput> where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam>
		{
			return await InternalShowPopupAsync<TPopup, TViewModel, TParam, TOutput>(initializeParameter);
		}

		public async Task<TOutput> ShowPopupAsync<TPopup, TViewModel, TOutput>() where TPopup : NorratecPopupPageBase<TViewModel, TOutput> where TViewModel : class, INorratecCommonPopupViewModel
		{
			return await InternalShowPopupAsync<TPopup, object, TOutput>();
		}

		public async Task<TOutput> ShowPopupAsync<TPopup, TViewModel, TParam, TOutput>(TPopup popupPage, TParam initializeParameter = default) where TPopup : NorratecPopupPageBase<TViewModel, TOutput> where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam>
		{
			// The page already exists, so the factory just returns it and is not dispatched to the
			// main thread.
			return await InternalShowPopupAsync<TPopup, TParam, TOutput>(initializeParameter, default, true, () => popupPage, false, popup => popup.ViewModel);
		}

		/// <summary>
		/// The popup is already pushed when this returns; the caller invokes the returned delegate
		/// later to wait for its result.
		/// </summary>
		public async Task<Func<Task<TOutput>>> BeginShowPopupAsync<TPopup, TViewModel, TParam, TOutput>(
			TParam initializeParameter = default,
			CancellationToken cancellationToken = default,
			bool cancelResultTask = true) where TPopup : NorratecPopupPageBase<TViewModel, TOutput> where TViewModel : class, INorratecCommonPopupViewModel, IInitializeWith<TParam>
		{
			return (await InternalBeginShowPopupAsync<TPopup, TViewModel, TParam, TOutput>(cancellationToken, cancelResultTask, initializeParameter)).PopupResultTask;
		}

		public async Task<Func<Task<TOutput>>> BeginShowPopupAsync<TPopup, TOutput>(CancellationToken cancellationToken = default, bool cancelResultTask = true) where TPopup : NorratecPopupPageBase<TOutput>
		{
			// TParam is object and no parameter is passed, so only parameterless view model
			// initialization can run.
			return (await InternalBeginShowPopupAsync<TPopup, object, TOutput>(cancellationToken, cancelResultTask)).PopupResultTask;
		}

		public async Task ClosePopupAsync<TPopup>(bool animate = true) where TPopup : NorratecPopupPageBase
		{
			// Takes the first page of this type in PopupStack enumeration order; nothing happens
			// if none is on the stack.
			var popupPage = _popupNavigation.PopupStack.OfType<TPopup>().FirstOrDefault();
			if (popupPage == null)
				return;
			await PopPopupAsync(popupPage, animate);
		}

		public async Task ClosePopupAsync<TPopup>(TPopup popupPage, bool animate = true) where TPopup : NorratecPopupPageBase
		{
			// The comparison is by reference, so another instance of the same popup type does not
			// match.
			if (!_popupNavigation.PopupStack.Any(popup => popup == popupPage))
			{
				_logger.LogInfo("There is no popup page matching reference for type: " + popupPage.GetType().FullName);
				return;
			}
			await PopPopupAsync(popupPage, animate);
		}

		public async Task CloseAllPopupsAsync(bool animate = true)
		{
			// ToList takes a snapshot so pages can be removed while looping; Reverse closes them
			// from the end of the list backwards. Popups that are not NorratecPopupPageBase stay
			// on the stack.
			foreach (var popup in _popupNavigation.PopupStack.OfType<NorratecPopupPageBase>().Reverse().ToList())
			{
				await PopPopupAsync(popup, animate);
			}
		}

		private async Task<PopupShownResult<TOutput>> InternalBeginShowPopupAsync<TPopup, TViewModel, TParam, TOutput>(
			CancellationToken cancellationToken,
			bool cancelResultTask,
			TParam initializeParameter)
			where TPopup : NorratecPopupPageBase<TViewModel, TOutput> where TViewModel : class, IInitializeWith<TParam>, INorratecCommonPopupViewModel
		{
			return await InternalBeginShowPopupAsync<TPopup, TParam, TOutput>(cancellationToken, cancelResultTask, initializeParameter, null, true, popupPage =>
				popupPage.ViewModel);
		}

		/// <summary>
		/// PopupPage stays null when the semaphore provider refused to show the popup.
		/// </summary>
		private class PopupShownResult<TOutput>
		{
			public NorratecPopupPageBase<TOutput> PopupPage { get; set; }
			public Func<Task<TOutput>> PopupResultTask { get; set; }
		}

		private async Task<PopupShownResult<TOutput>> InternalBeginShowPopupAsync<TPopup, TParam, TOutput>(
			CancellationToken cancellationToken,
			bool cancelResultTask,
			TParam initializeParameter = default,
			Func<TPopup> popupFactory = null,
			bool invokeFactoryOnMainThread = true,
			Func<TPopup, IInitializeWith<TParam>> getInitializableWithParamViewModel = null)
			where TPopup : NorratecPopupPageBase<TOutput>
		{
			var pushResult = await TryPushPopupAsync<TPopup, TParam>(popupFactory, initializeParameter, invokeFactoryOnMainThread, getInitializableWithParamViewModel);
			if (!pushResult.TryGetData(out var popupPage))
			{

				// A refused popup yields a delegate that completes at once with default(TOutput),
				// for example null for a reference type or 0 for int.
				return new PopupShownResult<TOutput>()
				{
					PopupResultTask = () => Task.FromResult(default(TOutput))
				};
			}
			return new PopupShownResult<TOutput>()
			{
				PopupPage = popupPage,
				PopupResultTask = () => WaitUntilPopupClosesAsync<TPopup, TOutput>(popupPage, cancellationToken, cancelResultTask)
			};
		}

		private async Task<TOutput> InternalShowPopupAsync<TPopup, TViewModel, TParam, TOutput>(
			TParam initializeParameter = default,
			CancellationToken cancellationToken = default,
			bool cancelResultTask = true)
			where TPopup : NorratecPopupPageBase<TViewModel, TOutput>
			where TViewModel : class, IInitializeWith<TParam>, INorratecCommonPopupViewModel
		{
			return await InternalShowPopupAsync<TPopup, TParam, TOutput>(initializeParameter, cancellationToken, cancelResultTask, null, true,
				popupPage =>
					popupPage.ViewModel);
		}
		private async Task<TOutput> InternalShowPopupAsync<TPopup, TParam, TOutput>(
			TParam initializeParameter = default,
			CancellationToken cancellationToken = default,
			bool cancelResultTask = true,
			Func<TPopup> popupFactory = null,
			bool invokeFactoryOnMainThread = true,
			Func<TPopup, IInitializeWith<TParam>> getInitializableWithParamViewModel = null)
			where TPopup : NorratecPopupPageBase<TOutput>
		{
			// The first await pushes the popup; invoking and awaiting the delegate then waits
			// until it closes.
			return await (await InternalBeginShowPopupAsync<TPopup, TParam, TOutput>(cancellationToken, cancelResultTask, initializeParameter, popupFactory, invokeFactoryOnMainThread, getInitializableWithParamViewModel)).PopupResultTask();
		}

		private TPopup CreatePopup<TPopup>() where TPopup : NorratecPopupPageBase
		{
			// This is the default factory when the caller supplies none.
			return _serviceProvider.ResolveService<TPopup>();
		}

		private async Task<TOutput> WaitUntilPopupClosesAsync<TPopup, TOutput>(TPopup popupPage, CancellationToken cancellationToken, bool cancelResultTask) where TPopup : NorratecPopupPageBase<TOutput>
		{
			try
			{
				if (cancelResultTask)
				{
					// A default token can never be cancelled, so the plain await below is used for
					// it.
					if (cancellationToken != default)
					{
						var cancelledTaskCompletionSource = new TaskCompletionSource<TOutput>();
						// The registration is disposed on exit, so a cancellation after the popup
						// has closed no longer touches the completion source.
						using (cancellationToken.Register(() => cancelledTaskCompletionSource.TrySetCanceled(cancellationToken)))
						{
							// WhenAny returns whichever task finished first; the outer await
							// yields the popup result, or throws TaskCanceledException if the
							// token won.
							return await await Task.WhenAny(popupPage.PageClosingTaskCompletionSource.Task, cancelledTaskCompletionSource.Task);
						}
					}
				}
				// When cancelResultTask is false, the token is ignored and only the page's own
				// closing ends the wait.
				return await popupPage.PageClosingTaskCompletionSource.Task;
			}
			finally
			{
				// Runs on success, cancellation or failure. If the page has already left the
				// stack, ClosePopupAsync only logs and returns.
				await ClosePopupAsync(popupPage);
			}
		}

		private async Task<Result<TPopup, Error>> TryPushPopupAsync<TPopup, TParam>(Func<TPopup> popupFactory, TParam initializeParameter = default, bool invokeFactoryOnMainThread = true, Func<TPopup, IInitializeWith<TParam>> getInitializableWithParamViewModel = null)
			where TPopup : NorratecPopupPageBase
		{
			// No page is created when the provider refuses. popupInfo may be null even on success,
			// hence the null-conditional calls below.
			var popupInfoResult = await _popupSemaphoresProvider.ShouldShowPopupAsync<TPopup>(initializeParameter);
			if (!popupInfoResult.TryGetData(out var popupInfo))
			{
				return Result<TPopup, Error>.Failure;
			}

			try
			{
				popupFactory = popupFactory ?? new Func<TPopup>(CreatePopup<TPopup>);
				TPopup popupPage;
				if (invokeFactoryOnMainThread)
				{
					popupPage = await _dispatcher.InvokeOnMainThreadAsync(popupFactory);
				}
				else
				{
					popupPage = popupFactory();
				}
				// Links the created page to its semaphore entry before it is initialized and
				// pushed.
				popupInfo?.SetPopupPage<TPopup>(popupPage);

				InitializePopup(popupPage, initializeParameter, getInitializableWithParamViewModel);

				await PushPopupAsync(popupPage);
				// Converts implicitly to a successful Result.
				return popupPage;

			}
			catch when (HandleCatchWhenGeneral())
			{
				throw;
			}

			bool HandleCatchWhenGeneral()
			{
				popupInfo?.TryReleasePageLock();
				return false;
			}
		}

		private void InitializePopup<TPopup, TParam>(TPopup popupPage, TParam initializeParameter, Func<TPopup, IInitializeWith<TParam>> getInitializableWithParamViewModel)
			where TPopup : NorratecPopupPageBase
		{
			//Page
			if (popupPage.BindingContext is IInitialize initializePageVm)
			{
				_viewModelService.InitializeViewModel(initializePageVm);
			}

			//Page with param
			if (initializeParameter != null && getInitializableWithParamViewModel != null)
			{
				_viewModelService.InitializeViewModel(getInitializableWithParamViewModel(popupPage), initializeParameter);
			}
		}

		private async Task PushPopupAsync<TPopup>(TPopup popupPage) where TPopup : NorratecPopupPageBase
		{
			// Pushes are always animated; the provider is told only after the push has completed.
			await _popupNavigation.PushAsync(popupPage, true);
			_popupSemaphoresProvider.OnPopupPushed(popupPage);
		}

		private async Task PopPopupAsync<TPopup>(TPopup popupPage, bool animate = true) where TPopup : NorratecPopupPageBase
		{
			// The page is removed first, then the provider is notified, then the page is disposed.
			await _popupNavigation.RemovePageAsync(popupPage, animate);
			_popupSemaphoresProvider.OnPopupPopped<TPopup>(popupPage);
			DisposePopupPage(popupPage);
			// Without animation, the page's default closing and closed results are set here, after
			// disposal.
			if (!animate)
			{
				popupPage.SetDefaultClosingResult();
				popupPage.SetDefaultClosedResult();
			}
		}

		private static void DisposePopupPage<TPopup>(TPopup popupPage)
			where TPopup : NorratecPopupPageBase
		{
			// Each check is independent, so a view model can be both cancelled and disposed, and
			// the page disposed as well.
			if (popupPage.BindingContext is IViewModelBase viewModelBase)
				viewModelBase.Cancel();
			if (popupPage.BindingContext is IDisposable disposableModel)
				disposableModel.Dispose();
			if (popupPage is IDisposable disposablePage)
				disposablePage.Dispose();
		}

		private readonly IPopupNavigation _popupNavigation;
		private readonly IViewModelService _viewModelService;
		private readonly INorratecServiceProvider _serviceProvider;
		private readonly INorratecDispatcher _dispatcher;
		private readonly ILogger _logger;
		/// <summary>
		/// Shared by show and close paths; it gates pushes and is notified on every push and pop.
		/// </summary>
		private readonly PopupSemaphoresProvider _popupSemaphoresProvider;
	}
}
