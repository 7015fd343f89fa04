/*
 * Holds the one-slot lock and the shown page for one popup key; the provider takes the lock, the
 * page is stored here, and both are freed when that page is popped.
 */
using System.Threading;
using NORRATEC.Mvvm.Interfaces.Abstractions;

namespace NORRATEC.Services.Helpers
{
    public class PopupInfo
    {
        public SemaphoreSlim Semaphore { get; }

        public string Key { get; }

        public NorratecPopupPageBase PopupPage { get; private set; }

        public PopupInfo(string key)
        {
            Key = key;
            Semaphore = new SemaphoreSlim(1, 1);
        }

        public void SetPopupPage<TPopup>(TPopup popupPage)
            where TPopup : NorratecPopupPageBase
        {
            PopupPage = popupPage;
        }

        public void TryReleasePageLock()
        {
            // Releasing only a taken slot keeps a second call from overfilling the semaphore.
            if (Semaphore.CurrentCount == 0)
            {
                Semaphore.Release();
            }

            PopupPage = null;
        }
    }
}
