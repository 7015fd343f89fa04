/*
 * Keeps a popup from being shown twice at once. ShouldShowPopupAsync derives a key from the popup
 * type and its optional parameter, gets or creates a PopupInfo for it and tries its lock without
 * waiting. The caller is expected to store the shown page through SetPopupPage so that
 * OnPopupPopped can find that info by reference and free the lock. Infos stay in the dictionary
 * after release and are reused for the same key.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Flow;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Logging.Abstractions.Enums;
using NORRATEC.Logging.Abstractions.Models;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces.Abstractions;
using Rg.Plugins.Popup.Pages;

namespace NORRATEC.Services.Helpers
{
    public class PopupSemaphoresProvider
    {
        private readonly ILogger _logger;
        private readonly INavigationFlowSubject _navigationFlowSubject;
        private readonly AsyncHelper _asyncHelper;
        private readonly ConcurrentDictionary<string, PopupInfo> _popupInfos;

        public PopupSemaphoresProvider(ILogger logger, INavigationFlowSubject navigationFlowSubject, AsyncHelper asyncHelper)
        {
            _logger = logger;
            _navigationFlowSubject = navigationFlowSubject;
            _asyncHelper = asyncHelper;

            _popupInfos = new ConcurrentDictionary<string, PopupInfo>();
        }

        public async Task<Result<PopupInfo, Error>> ShouldShowPopupAsync<TPopup>(object initializeParameter = null)
            where TPopup : NorratecPopupPageBase
        {
            var popupType = typeof(TPopup);
            var customAttributes = popupType.GetCustomAttributes(true);

            // Types marked with the attribute skip locking and get a null PopupInfo, so no release
            // is needed for them.
            if (customAttributes.OfType<MultipleParallelInstancesAttribute>().Any())
            {
                return (PopupInfo)null;
            }

            var popupInfo = GetPopupInfo<TPopup>(initializeParameter);

            // A zero timeout makes this a test-and-take: false means another popup with the same
            // key still holds the lock.
            if (!await popupInfo.Semaphore.WaitAsync(TimeSpan.Zero))
            {
                var errorBuilder = new StringBuilder($"There is already shown matching popup page {popupType.FullName}");

                if (initializeParameter != null)
                {
                    errorBuilder.AppendLine(initializeParameter.SafeSerializeObject());
                }

                _logger.LogInfo(errorBuilder.ToString());

                return Result<PopupInfo, Error>.Failure;
            }

            return popupInfo;
        }

        public void OnPopupPushed<TPopup>(TPopup popupPage)
            where TPopup : NorratecPopupPageBase
        {
            _navigationFlowSubject.OnNext(new FlowChange(popupPage.GetType(), Flow.Pushed));

            // Only view models deriving from ViewModelCommonBase get OnNavigatedAsync, started
            // without awaiting so the push handler returns at once.
            if (popupPage.BindingContext is ViewModelCommonBase viewModel)
            {
                _asyncHelper.FireTaskAndForget(() => viewModel.OnNavigatedAsync(), AsyncMode.Default);
            }
        }

        public void OnPopupPopped<TPopup>(TPopup popupPage)
            where TPopup : NorratecPopupPageBase
        {
            _navigationFlowSubject.OnNext(new FlowChange(popupPage.GetType(), Flow.Popped));
            TryReleasePage(popupPage);
        }

        private void TryReleasePage(PopupPage page)
        {
            // Matches by reference to the stored page; a page never passed to SetPopupPage is not
            // found and its lock stays taken.
            var popupInfo = _popupInfos.Values.SingleOrDefault(info => ReferenceEquals(page, info.PopupPage));

            popupInfo?.TryReleasePageLock();
        }

        private PopupInfo GetPopupInfo<TPopup>(object initializeParameter)
            where TPopup : NorratecPopupPageBase
        {
            var key = GetSemaphoreKey<TPopup>(initializeParameter);
            return _popupInfos.GetOrAdd(key, new PopupInfo(key));
        }

        private string GetSemaphoreKey<TPopup>(object initializeParameter)
            where TPopup : NorratecPopupPageBase
        {
            string popupKey = typeof(TPopup).FullName;

            if (initializeParameter != null)
            {
                // Example: popup type A.B.Info with a parameter gets the key A.B.Info_ plus the
                // MD5 of its serialized form, so equal parameters share one lock while different
                // ones can show together; without a parameter the key is just A.B.Info.
                var initializationParameterHashed = initializeParameter.SafeSerializeObject().ComputeMd5Hash();
                popupKey = $"{popupKey}_{initializationParameterHashed}";
            }

            return popupKey;
        }
    }
}
