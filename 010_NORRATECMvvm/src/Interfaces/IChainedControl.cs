/*
 * Control that moves focus to a next element, gated by a predicate over itself.
 */
using System;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Interfaces
{
    public interface IChainedControl
    {
        Func<IChainedControl, bool> CanFocusNext { get; set; }

        VisualElement NextControl { get; set; }
        
        void FocusNext();
    }
}
