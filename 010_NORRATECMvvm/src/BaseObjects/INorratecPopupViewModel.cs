/*
 * Popup view model contracts whose close action takes either no value or a result of type T.
 */
using System;

namespace NORRATEC.Mvvm.BaseObjects
{
	public interface INorratecPopupViewModel : INorratecCommonPopupViewModel
	{
		Action ClosePopup { get; set; }
	}

    public interface INorratecPopupViewModel<T> : INorratecCommonPopupViewModel
    {
        Action<T> ClosePopup { get; set; }
    }
}
