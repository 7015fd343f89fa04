/*
 * Exercises the cache service through CacheFolder containers. Rows written in one container are
 * read back in a new container over the same folder, which acts as a restart. The first test
 * covers add, update and delete by type. The second checks that ClearCache with a reason resets
 * only the IClearCache subjects registered for that reason, keeping plain rows and downloaded
 * files, while FirstRun removes everything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ApiService.Common.Enums;
using ApiService.Core.Models;
using CacheService.Abstraction.Enums;
using Xunit;

namespace NORRATEC.Tests.Cache
{
    public class CacheServiceTests
    {
        /// <summary>
        /// The URL the second test caches a downloaded file under; later lookups use the same Uri.
        /// </summary>
        private static readonly Uri ImageUrl = new Uri("http://images.test/products/7.png");

        [Fact]
        public void Records_are_added_read_updated_and_deleted_by_type_and_kept_across_a_restart()
        {
            using var folder = new CacheFolder();
            var profile = new CachedProfile { Text = "me", Number = 1, Tags = new List<string> { "me", "tag" } };
            // Disposing this container before the next Start means every assertion after it reads
            // what this start left in the database folder.
            using (var app = folder.Start())
            {
                app.Cache.Add(profile);
                var rows = new List<CachedNoteRow> { new CachedNoteRow { Text = "a" }, new CachedNoteRow { Text = "b" } };
                app.Cache.Add(rows);
                profile.Number = 2;
                // After the restart the test expects one profile row with Number 2 and the same
                // LocalStorageId, so Update replaces the stored row rather than adding a second
                // one.
                app.Cache.Update(profile);
                rows[1].Text = "b2";
                // Updating one element of a batch-added list changes only that row, and the order
                // a, b2 is kept.
                app.Cache.Update(rows[1]);
            }

            using (var app = folder.Start())
            {
                var stored = app.Cache.FirstOrDefault<CachedProfile>();
                Assert.Equal((profile.LocalStorageId, "me", 2), (stored.LocalStorageId, stored.Text, stored.Number));
                Assert.Equal(new[] { "me", "tag" }, stored.Tags);
                Assert.Single(app.Cache.Get<CachedProfile>());
                Assert.Equal(new[] { "a", "b2" }, app.Cache.Get<CachedNoteRow>().Select(n => n.Text));

                // Delete<T> empties only that stored type: the profile survives, and
                // FirstOrDefault on the emptied type gives null.
                app.Cache.Delete<CachedNoteRow>();

                Assert.Empty(app.Cache.Get<CachedNoteRow>());
                Assert.NotNull(app.Cache.FirstOrDefault<CachedProfile>());
                Assert.Null(app.Cache.FirstOrDefault<CachedNoteRow>());
            }
        }

        [Fact]
        public void Clearing_by_reason_clears_the_participants_of_that_reason_and_a_first_run_clears_everything()
        {
            using var folder = new CacheFolder();
            using var app = folder.Start();
            // Profile and Feed are registered for OutdatedCache, Notes and TaggedNotes for
            // FirstRun, so each reason has two subjects to reset.
            app.Profile.OnNext(new Note("me"));
            app.Feed.OnNext(new[] { new Note("news") });
            app.Notes.OnNext(new[] { new Note("a") });
            app.TaggedNotes.OnNext(new[] { new Note("t") });
            // A plain row that no subject owns, so neither subject-driven reset touches it except
            // FirstRun.
            app.Cache.Add(new CachedPlainRow { Text = "plain" });
            // The download result is disposed right after caching, so the cached file must outlive
            // it.
            using (var download = new NorratecDownloadResult(ImageUrl, HttpResponseStatusCode.Success, new MemoryStream(new byte[] { 1 })))
                app.Cache.CacheFile(download);

            // Only the OutdatedCache participants lose their value and their stored rows; notes,
            // plain rows and the file stay.
            app.Cache.ClearCache(ClearCacheReason.OutdatedCache);

            Assert.Null(app.Profile.Value);
            Assert.Empty(app.Feed.Value);
            Assert.Null(app.Cache.FirstOrDefault<CachedProfile>());
            Assert.Empty(app.Cache.Get<CachedFeedRow>());
            Assert.Equal(new[] { "a" }, Note.Texts(app.Notes.Value));
            Assert.Equal(new[] { "t" }, Note.Texts(app.TaggedNotes.Value));
            Assert.Single(app.Cache.Get<CachedNoteRow>());
            Assert.Single(app.Cache.Get<CachedPlainRow>());
            Assert.NotNull(app.Cache.GetCachedFile(ImageUrl));

            // FirstRun also removes the plain row and the cached file, which OutdatedCache left in
            // place.
            app.Cache.ClearCache(ClearCacheReason.FirstRun);

            Assert.Empty(app.Notes.Value);
            Assert.Empty(app.TaggedNotes.Value);
            Assert.Empty(app.Cache.Get<CachedNoteRow>());
            Assert.Empty(app.Cache.Get<CachedTaggedRow>());
            Assert.Empty(app.Cache.Get<CachedPlainRow>());
            Assert.Null(app.Cache.GetCachedFile(ImageUrl));
        }
    }
}
