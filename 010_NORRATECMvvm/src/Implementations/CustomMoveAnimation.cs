/*
 * Slides popup content in from one side and out to another while fading the page background
 * between transparent and its original colour. Preparing makes the background transparent and
 * pushes the content down off screen. Appearing hides the content on its entry side once per
 * showing, then runs the slide and the fade together; Disappearing slides the content to its exit
 * side and fades to transparent. Disposing restores the colour and offsets. HideContent writes the
 * hidden offsets and content size to shared fields, and the translation and duration helpers read
 * them, so HideContent must run before those helpers.
 */
using System;
using System.Threading.Tasks;
using NORRATEC.Mvvm.Extensions;
using Rg.Plugins.Popup.Animations.Base;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Implementations
{
    public class CustomMoveAnimation : BaseAnimation
    {
        private bool _isPopupShown;
        /// <summary>
        /// The original colour with alpha 0, keeping its RGB so the fade changes only opacity. The
        /// fade starts here on appearing and ends here on disappearing.
        /// </summary>
        private Color _transparentPopupBackgroundColor;
        /// <summary>
        /// Written by HideContent and read by the duration and out-translation helpers. When
        /// PositionIn and PositionOut share an axis, the later PositionIn call overwrites the
        /// offset: Out = Top with In = Bottom leaves _hiddenContentTranslationY at +height.
        /// </summary>
        private double _hiddenContentTranslationX;
        private double _hiddenContentTranslationY;
        private double _contentHeight;
        private double _contentWidth;

        public MoveAnimationOptions PositionIn { get; set; } = MoveAnimationOptions.Bottom;
        public MoveAnimationOptions PositionOut { get; set; } = MoveAnimationOptions.Bottom;
        /// <summary>
        /// Captured in Preparing before the page is made transparent. Disposing and the appearing
        /// fade both use it.
        /// </summary>
        public Color OriginalPopupBackgroundColor { get; private set; }
        public override void Preparing(View content, PopupPage page)
        {
            OriginalPopupBackgroundColor = page.BackgroundColor;
            _transparentPopupBackgroundColor = new Color(OriginalPopupBackgroundColor.R, OriginalPopupBackgroundColor.G, OriginalPopupBackgroundColor.B, 0.0);
            page.BackgroundColor = _transparentPopupBackgroundColor;
            // Keeps the content off screen below the main page until Appearing, where HideContent
            // moves it to its entry side.
            content.TranslationY = Application.Current.MainPage.Height;
        }

        public override void Disposing(View content, PopupPage page)
        {
            // Puts the page colour back, because the disappearing fade leaves it transparent.
            page.BackgroundColor = OriginalPopupBackgroundColor;
            ShowPage(page);
            // We need to reset these properties because the content can be reused
            _isPopupShown = false;
            if (content != null)
            {
                content.TranslationX = 0;
                content.TranslationY = 0;
            }
        }

        public override async Task Appearing(View content, PopupPage page)
        {
            var popupAppearingAnimation = new Animation();
            // DurationIn holds for the first appearance and when content is null.
            var duration = DurationIn;
            if (content != null)
            {
                // On a showing's first appearance, HideContent records the hidden offset and size
                // for PositionOut's axis, then PositionIn's, and leaves the content hidden on the
                // PositionIn side. After that, the content starts from wherever it currently is.
                if (!_isPopupShown)
                {
                    HideContent(page, content, PositionOut);
                    HideContent(page, content, PositionIn);
                }
                else
                {
                    // Later appearances scale DurationIn by the distance still to travel, so
                    // content starting half-way in takes half the time.
                    duration = GetAppearingAnimationDuration(content);
                }

                // Built after HideContent, so it takes the hidden offset as its start value.
                var translatePopupAnimation = GetAppearingContentTranslationAnimation(content);
                // Fades from the current, transparent, background to the original colour. Both
                // children span 0 to 1, so the slide and the fade run in step.
                var fadePopupAnimation = new Animation(page.GetBackgroundColorToAnimationCallback(OriginalPopupBackgroundColor), 0, 1);
                popupAppearingAnimation.Add(0.0, 1.0, translatePopupAnimation);
                popupAppearingAnimation.Add(0.0, 1.0, fadePopupAnimation);
            }

            await Task.Delay(10);
            // Both children run under one name on the page, so the await ends when the whole
            // animation finishes.
            await popupAppearingAnimation.CommitAsync(page, "PopupAppearingAnimation", length: duration);
            // Set only after the first animation finishes and reset by Disposing, so HideContent
            // runs once per showing.
            _isPopupShown = true;
        }

        public override async Task Disappearing(View content, PopupPage page)
        {
            var popupDisappearingAnimation = new Animation();
            var duration = DurationOut;
            if (content != null)
            {
                // DurationOut is scaled by the distance from the current offset to the hidden one.
                // With height 400, Y = 0, hidden Y = 400 and DurationOut 300, this gives 300 ms;
                // from Y = 200 it gives 150 ms.
                duration = GetDisappearingAnimationDuration(content);

                var translatePopupAnimation = GetDisappearingContentTranslationAnimation(content);
                // Fades back to the transparent copy of the original colour.
                var fadePopupAnimation = new Animation(page.GetBackgroundColorToAnimationCallback(_transparentPopupBackgroundColor), 0, 1);
                popupDisappearingAnimation.Add(0.0, 1.0, translatePopupAnimation);
                popupDisappearingAnimation.Add(0.0, 1.0, fadePopupAnimation);
            }

            await popupDisappearingAnimation.CommitAsync(page, "PopupDisappearingAnimation", length: duration);
        }

        private void HideContent(PopupPage page, View content, MoveAnimationOptions position)
        {
            // Both axes are zeroed first, so after the call only the axis of position is offset.
            content.TranslationX = 0;
            content.TranslationY = 0;

            switch (position)
            {
                case MoveAnimationOptions.Top:
                    // Centred content is moved by the whole page height. A centred view moved only
                    // by its own height would still overlap the page.
                    _contentHeight = content.VerticalOptions.Alignment == LayoutAlignment.Center ? page.Height : content.Height;
                    _hiddenContentTranslationY = -_contentHeight;
                    content.TranslationY = _hiddenContentTranslationY;
                    break;
                case MoveAnimationOptions.Bottom:
                    _contentHeight = content.VerticalOptions.Alignment == LayoutAlignment.Center ? page.Height : content.Height;
                    _hiddenContentTranslationY = _contentHeight;
                    content.TranslationY = _hiddenContentTranslationY;
                    break;
                case MoveAnimationOptions.Left:
                    _contentWidth = content.HorizontalOptions.Alignment == LayoutAlignment.Center ? page.Width : content.Width;
                    _hiddenContentTranslationX = -_contentWidth;
                    content.TranslationX = _hiddenContentTranslationX;
                    break;
                case MoveAnimationOptions.Right:
                    _contentWidth = content.HorizontalOptions.Alignment == LayoutAlignment.Center ? page.Width : content.Width;
                    _hiddenContentTranslationX = _contentWidth;
                    content.TranslationX = _hiddenContentTranslationX;
                    break;
                default:
                    // Any position other than the four sides throws, here and in each helper
                    // below.
                    throw new ArgumentOutOfRangeException(nameof(position), $"{position} is not supported.");
            }
        }

        private Animation GetAppearingContentTranslationAnimation(VisualElement content)
        {
            // Appearing always ends at offset 0 on PositionIn's axis, starting from wherever the
            // content is now.
            switch (PositionIn)
            {
                case MoveAnimationOptions.Top:
                    return new Animation(v => content.TranslationY = v, content.TranslationY, 0, EasingIn);
                case MoveAnimationOptions.Bottom:
                    return new Animation(v => content.TranslationY = v, content.TranslationY, 0, EasingIn);
                case MoveAnimationOptions.Left:
                    return new Animation(v => content.TranslationX = v, content.TranslationX, 0, EasingIn);
                case MoveAnimationOptions.Right:
                    return new Animation(v => content.TranslationX = v, content.TranslationX, 0, EasingIn);
                default:
                    throw new ArgumentOutOfRangeException(nameof(PositionIn), $"{PositionIn} is not supported.");
            }
        }
        private Animation GetDisappearingContentTranslationAnimation(VisualElement content)
        {
            switch (PositionOut)
            {
                case MoveAnimationOptions.Top:
                    // Disappearing ends one recorded content size past the edge on PositionOut's
                    // side.
                    return new Animation(v => content.TranslationY = v, content.TranslationY, -_contentHeight, EasingOut);
                case MoveAnimationOptions.Bottom:
                    return new Animation(v => content.TranslationY = v, content.TranslationY, _contentHeight, EasingOut);
                case MoveAnimationOptions.Left:
                    return new Animation(v => content.TranslationX = v, content.TranslationX, -_contentWidth, EasingOut);
                case MoveAnimationOptions.Right:
                    return new Animation(v => content.TranslationX = v, content.TranslationX, _contentWidth, EasingOut);
                default:
                    throw new ArgumentOutOfRangeException(nameof(PositionOut), $"{PositionOut} is not supported.");
            }
        }
        private uint GetAppearingAnimationDuration(View content)
        {
            switch (PositionIn)
            {
                case MoveAnimationOptions.Left:
                case MoveAnimationOptions.Right:
                    // Distance from the current offset to 0, as a share of the content width.
                    return GetAnimationDuration(content.TranslationX, 0, _contentWidth, DurationIn);
                case MoveAnimationOptions.Top:
                case MoveAnimationOptions.Bottom:
                    return GetAnimationDuration(content.TranslationY, 0, _contentHeight, DurationIn);
                default:
                    throw new ArgumentOutOfRangeException(nameof(PositionIn), $"{PositionIn} is not supported.");
            }
        }

        private uint GetDisappearingAnimationDuration(View content)
        {
            switch (PositionOut)
            {
                case MoveAnimationOptions.Left:
                case MoveAnimationOptions.Right:
                    // Distance from the current offset to the hidden offset, so content already
                    // part-way out leaves faster.
                    return GetAnimationDuration(content.TranslationX, _hiddenContentTranslationX, _contentWidth, DurationOut);
                case MoveAnimationOptions.Top:
                case MoveAnimationOptions.Bottom:
                    return GetAnimationDuration(content.TranslationY, _hiddenContentTranslationY, _contentHeight, DurationOut);
                default:
                    throw new ArgumentOutOfRangeException(nameof(PositionOut), $"{PositionOut} is not supported.");
            }
        }

        private static uint GetAnimationDuration(double startTranslation, double endTranslation, double contentSize, uint duration)
        {
            // The base duration is scaled by the share of the full size still to travel. Start
            // 100, end 400, size 400 and duration 300 give |100-400|/400*300 = 225 ms. Taking
            // absolute values gives the same result on either side of zero.
            return (uint)(Math.Abs(Math.Abs(startTranslation) - Math.Abs(endTranslation)) / contentSize * duration);
        }
    }
}
