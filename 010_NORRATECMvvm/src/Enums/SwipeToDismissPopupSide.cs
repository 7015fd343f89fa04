namespace NORRATEC.Mvvm.Enums
{
	/// <summary>
	/// Edge the popup enters from, which is also the edge it is swiped back toward to dismiss.
	/// </summary>
	public enum SwipeToDismissPopupSide
	{
        /// <summary>
        /// The <see cref="Rg.Plugins.Popup.Pages.PopupPage"/> will be slide > from bottom to top.
		/// <para>
		/// <see cref="Xamarin.Forms.PlatformConfiguration.AndroidSpecific.LayoutAlignment.End"/> Recommended.
		/// </para>
        /// </summary>
		FromBottom,
		/// <summary>
		/// The <see cref="Rg.Plugins.Popup.Pages.PopupPage"/> will be slide > from top to bottom.
        /// <para>
		/// Cannot set <see cref="Xamarin.Forms.PlatformConfiguration.AndroidSpecific.LayoutAlignment.End"/>
        /// ! Recommended Center Vertical <see cref="Xamarin.Forms.PlatformConfiguration.AndroidSpecific.LayoutAlignment.Center"/>
        /// </para>
        /// </summary>
		FromTop,
      	/// <summary>
        /// The <see cref="Rg.Plugins.Popup.Pages.PopupPage"/> will be slide > from left to right.
        /// <para>
        /// <see cref="Xamarin.Forms.PlatformConfiguration.AndroidSpecific.LayoutAlignment.End"/> Recommended.
        /// </para>
        /// </summary>
		FromLeft,
      	/// <summary>
        /// The <see cref="Rg.Plugins.Popup.Pages.PopupPage"/> will be slide > from right to left.
        /// <para>
        /// <see cref="Xamarin.Forms.PlatformConfiguration.AndroidSpecific.LayoutAlignment.Start"/> Recommended.
        /// </para>
        /// </summary>
		FromRight
	}
}
