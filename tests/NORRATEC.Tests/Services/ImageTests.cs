/*
 * Checks the image service. It covers one-shot lookups of image URLs for locations, menu pages,
 * promotions, member barcodes, introduction pages, menu flows and products. It also covers the
 * reactive streams that publish product and menu item images. The service is assembled by hand
 * from the Api's image client, shared handler and semaphores, with one subject per image kind. The
 * second test counts outgoing HTTP calls to show that a large request for location images is split
 * into batches whose results are merged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using ApiService.DTO.Enums;
using ApiService.DTO.Image;
using ApiService.Services;
using ApiService.Services.Assignments;
using ApiService.Services.Subjects;
using Flurl.Http.Testing;
using Xunit;

namespace NORRATEC.Tests.Services
{
    public class ImageTests
    {
        private static readonly CancellationToken None = CancellationToken.None;

        /// <summary>
        /// Every assignment gets its own new subject but shares the handler, the semaphores and the
        /// image client. The menu item subject is passed without an assignment.
        /// </summary>
        private static ImageService Images(Api api)
        {
            var imageApi = api.ImageApi;
            return new ImageService(
                imageApi,
                new LocationImageAssignment(new LocationImageSubject(), api.Handler, api.Semaphores, imageApi),
                api.Pipeline.AsyncHelper,
                new PromotionImageAssignment(new PromotionImageSubject(), api.Handler, api.Semaphores, imageApi),
                new ProductImageAssignment(new ProductImageSubject(), api.Handler, api.Semaphores, imageApi),
                new OnlineMenuItemImageSubject(),
                new OnlineMenuPageImageAssignment(new OnlineMenuPageImageSubject(), api.Handler, api.Semaphores, imageApi));
        }

        [Fact]
        public async Task Image_urls_and_batched_image_streams()
        {
            var api = new Api();
            var email = await api.SignUpAsync();
            var memberId = (await api.Members.GetMemberByEmailAsync(email, None)).Response.MemberId;
            var images = Images(api);

            // Id 42 matches no location, so only 1 and 2 come back: an unknown id is left out
            // instead of failing the call.
            var locations = (await images.GetLocationsImageAsync(new[] { 1, 2, 42 }, None)).ToList();
            var pages = await images.GetOnlineMenuPageImagesAsync(new[] { 11, 12 }, ImageType.Menu, None);
            // Two promotions times two requested image types gives the four results asserted
            // below. The sized type adds its width to the image URL query.
            var promotions = await images.GetPromotionImagesAsync(new[] { 1, 2 }, None, new[] { new ImageTypeModel(ImageType.PromotionImageBig), new ImageTypeModel(ImageType.TypeOriginal, 100, 100) });
            // The streams are hot and replay nothing, so a fetch may publish before FirstAsync
            // subscribes: ask again once subscribed, so that one fetch surely publishes after.
            var product = images.GetProductsImages(new long[] { 101 }, None).FirstAsync().ToTask();
            var menuItem = images.GetOnlineMenuProductDetailedImage(111, None).FirstAsync().ToTask();
            // The return values of these repeated calls are discarded. The calls only trigger new
            // fetches, whose results reach the subscriptions made above.
            images.GetProductsImages(new long[] { 101 }, None);
            images.GetOnlineMenuProductDetailedImage(111, None);

            Assert.Equal(new[] { 1, 2 }, locations.Select(x => x.LocationNo).OrderBy(x => x));
            Assert.All(locations, x => Assert.EndsWith($"/images/locations/{x.LocationNo}.png", x.Image.ImageUrl.ToString()));
            Assert.Equal(new[] { 11, 12 }, pages.Select(x => x.PageId).OrderBy(x => x));
            Assert.Equal(4, promotions.Count);
            Assert.Contains(promotions, x => x.PromotionId == 2 && x.Type == ImageType.TypeOriginal && x.Image.Query.Contains("width=100"));
            Assert.Equal(101, (await product).ProductId);
            Assert.Equal(111, (await menuItem).MenuItemId);
            Assert.True((await images.GetMemberCardBarcodeUrlAsync(memberId, None)).IsSuccess);
            Assert.Single((await images.GetIntroductionPageImagesAsync(1, None)).Response.Items);
            Assert.Equal(7, (await images.GetMenuFlowImageAsync(7, None)).Response.ParentId);
            // 555 has no image and is dropped. The remaining ids keep request order, because the
            // sequence is compared unsorted.
            Assert.Equal(new long?[] { 101, 201 }, (await images.GetProductsImagesAsync(new List<long> { 101, 201, 555 }, None)).Response.Select(x => x.ParentId));
        }

        [Fact]
        public async Task More_than_a_hundred_locations_are_asked_in_batches_and_merged()
        {
            var api = new Api();
            // HttpTest records every outgoing call, while AllowRealHttp still lets those calls
            // reach the backend.
            using var calls = new HttpTest();
            calls.AllowRealHttp();

            var locations = await Images(api).GetLocationsImageAsync(Enumerable.Range(1, 250), None);

            Assert.Equal(new[] { 1, 2, 3 }, locations.Select(x => x.LocationNo).OrderBy(x => x));
            // Worked: 250 ids go out as two requests of 100 and one of 50. The counts are sorted,
            // so the order in which the batches are sent is not checked.
            Assert.Equal(new[] { 100, 100, 50 }, calls.CallLog.Select(x => x.Request.Url.QueryParams.Count(p => p.Name == "locationIds")).OrderByDescending(x => x));
        }
    }
}
