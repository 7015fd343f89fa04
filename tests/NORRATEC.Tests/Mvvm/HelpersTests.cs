/*
 * Covers the static helpers: country flag and dialing code lists, string and date extensions, and
 * Windows-to-IANA time zone conversion. It also covers enum descriptions, collection extensions,
 * an observable collection sorted through moves, the embedded image registry, and a focus search
 * through nested layouts. Most helpers are pure functions checked on sample inputs. The SVG flags
 * and LoadAppImages instead read embedded resources from the assembly that holds CountryTools, and
 * LoadAppImages fills a shared static dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using FFImageLoading.Svg.Forms;
using NORRATEC.Mvvm.Collections;
using NORRATEC.Mvvm.Constants;
using NORRATEC.Mvvm.Extensions;
using NORRATEC.Mvvm.Tools;
using Xamarin.Forms;
using Xunit;

namespace NORRATEC.Tests.Mvvm
{
    [Collection(FormsCollection.Name)]
    public class HelpersTests
    {
        [Fact]
        public void CountryToolsGiveDialingCodesWithEmojiFlagsAndEmbeddedSvgFlags()
        {
            var emoji = CountryTools.GetEmojiCountryFlagsWithDialingCodes().ToList();
            var svg = CountryTools.GetSVGCountryFlagsWithDialingCodes().ToList();

            Assert.Equal("🇵🇱", emoji.Single(x => x.DialingCode == 48).FlagSymbol);
            // Dialing code 1 is shared by five entries in the emoji list, so lookups by code alone
            // are not unique there.
            Assert.Equal(5, emoji.Count(x => x.DialingCode == 1));
            // The SVG list holds only these four countries, in this order.
            Assert.Equal(new[] { 61, 44, 48, 1 }, svg.Select(x => x.DialingCode));

            var mvvm = typeof(CountryTools).Assembly;
            // Each SVG FlagSymbol is a resource name, and loading it from the assembly must give a
            // stream.
            Assert.All(svg, flag => Assert.NotNull(((StreamImageSource)SvgImageSource.FromResource(flag.FlagSymbol, mvvm)).Stream(default).Result));

            emoji.Clear();
            Assert.NotEmpty(CountryTools.GetEmojiCountryFlagsWithDialingCodes());
        }

        [Theory]
        [InlineData("hELLO", "Hello")]
        [InlineData("  ", null)]
        public void ToCamelCapitalisesTheFirstLetterOnly(string text, string expected) => Assert.Equal(expected, text.ToCamel());

        [Theory]
        [InlineData("+1 (555) 123-4567", "5551234567")]
        [InlineData("0400 123.456", "0400123.456")]
        [InlineData("", null)]
        [InlineData("+", "")]
        public void ToFormattedPhoneNumberKeepsDigitsAndDropsAUsPrefix(string text, string expected)
            => Assert.Equal(expected, text.ToFormattedPhoneNumber());

        [Theory]
        [InlineData(1, "st")]
        [InlineData(11, "th")]
        [InlineData(22, "nd")]
        [InlineData(23, "rd")]
        [InlineData(13, "th")]
        public void ToDaySuffixNamesTheOrdinal(int day, string suffix) => Assert.Equal(suffix, day.ToDaySuffix());

        [Theory]
        [InlineData("2024-06-09T15:30:00", "2024-06-03")]
        [InlineData("2024-06-10T00:00:00", "2024-06-10")]
        [InlineData("2024-01-02T08:00:00", "2024-01-01")]
        public void GetStartOfWeekGoesBackToMonday(string date, string monday)
            => Assert.Equal(DateTime.Parse(monday, CultureInfo.InvariantCulture), DateTime.Parse(date, CultureInfo.InvariantCulture).GetStartOfWeek());

        [Theory]
        [InlineData("2024-04-06T12:00:00", "2024-04-06T11:00:00")]
        [InlineData("2024-04-07T12:00:00", "2024-04-07T12:00:00")]
        [InlineData("2024-10-06T12:00:00", "2024-10-06T11:00:00")]
        public void WindowsZonesConvertAcrossDaylightSavingChanges(string sydney, string brisbane)
        {
            var from = "AUS Eastern Standard Time".ConvertWindowsToIanaTimeZone();
            var to = "E. Australia Standard Time".ConvertWindowsToIanaTimeZone();

            var converted = DateTime.Parse(sydney, CultureInfo.InvariantCulture).ConvertDateBetweenTimeZones(from, to);

            // The Windows id maps to the IANA id Australia/Brisbane.
            Assert.Equal("Australia/Brisbane", to.Id);
            Assert.Equal(DateTime.Parse(brisbane, CultureInfo.InvariantCulture), converted);
        }

        [Fact]
        public void GetDescriptionReadsTheDescriptionAttributeOrGivesNull()
        {
            // A member without the attribute gives null, and so does the undefined value 7.
            Assert.Equal("Pick up", Fulfilment.PickUp.GetDescription());
            Assert.Null(Fulfilment.Delivery.GetDescription());
            Assert.Null(((Fulfilment)7).GetDescription());
        }

        [Fact]
        public void CollectionExtensionsBatchCountAndRemove()
        {
            // Ten items in batches of four give 4, 4 and 2, with the last batch holding the
            // remainder.
            var batches = Enumerable.Range(1, 10).BatchBy(4).Select(b => b.Count());
            var list = new List<int> { 1, 2, 3, 4 };
            // Remove with a predicate drops every match, not only the first.
            list.Remove(x => x % 2 == 0);

            Assert.Equal(new[] { 4, 4, 2 }, batches);
            Assert.Equal(new[] { 1, 3 }, list);
            // It is called as a static method so the library's own Count is tested and not the
            // LINQ one.
            Assert.Equal(3, NORRATEC.Mvvm.Extensions.CollectionExtensions.Count(Enumerable.Range(0, 3).Select(x => x)));
        }

        [Fact]
        public void SortableCollectionSortsInPlaceWithMoves()
        {
            var collection = new SortableObservableCollection<string> { "c", "a", "b" };
            var actions = new List<NotifyCollectionChangedAction>();
            collection.CollectionChanged += (s, e) => actions.Add(e.Action);

            // Sorting reorders the existing collection and raises only Move notifications, with no
            // reset.
            collection.SortBy(x => x);
            Assert.Equal(new[] { "a", "b", "c" }, collection);

            collection.SortByDescending(x => x);
            Assert.Equal(new[] { "c", "b", "a" }, collection);
            Assert.All(actions, a => Assert.Equal(NotifyCollectionChangedAction.Move, a));

            // Duplicate values sort without being lost.
            var repeated = new SortableObservableCollection<int> { 2, 1, 2, 1 };
            repeated.SortBy(x => x);
            Assert.Equal(new[] { 1, 1, 2, 2 }, repeated);
        }

        [Fact]
        public void LoadAppImagesKeysTheAssemblysEmbeddedImagesByFileName()
        {
            // Every embedded image of the MVVM assembly is loaded into the shared AppImages
            // dictionary, keyed by file name.
            ImageTools.LoadAppImages(typeof(CountryTools).Assembly);

            // The keys are stored as lower-case file names.
            Assert.Equal(new[] { "au.svg", "pl.svg", "uk.svg", "us.svg" }, ImageTools.AppImages.Keys.OrderBy(k => k));
            // The lookup with upper-case "AU.svg" succeeds, so the dictionary ignores case.
            Assert.IsType<SvgImageSource>(ImageTools.AppImages["AU.svg"]);
        }

        [Fact]
        public void GetFocusedChildSearchesNestedLayoutsForAVisibleFocusedView()
        {
            var hidden = new Entry { IsVisible = false };
            var focused = new Entry();
            var root = new StackLayout { Children = { new Label(), hidden, new Grid { Children = { focused } } } };
            // A hidden view that reports focus is skipped, so the search returns null.
            FormsFixture.SetUserFocus(hidden, true);

            Assert.Null(root.GetFocusedChild());

            FormsFixture.SetUserFocus(focused, true);
            // The search goes down into the nested Grid to find the focused Entry.
            Assert.Same(focused, root.GetFocusedChild());
        }

        /// <summary>
        /// A local enum with one described member and one plain member for GetDescription.
        /// </summary>
        private enum Fulfilment
        {
            [Description("Pick up")]
            PickUp,
            Delivery
        }
    }
}
