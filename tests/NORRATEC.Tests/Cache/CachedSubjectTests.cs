/*
 * Tests the four cached subject kinds from CacheTestKit. Each writes its value through to the
 * cache on OnNext, restores from stored rows when a new container creates it, and empties both
 * value and rows on ClearCache. Further tests cover disposal of a replaced single value and
 * clearing on null, and collection replacement with an ignored empty-over-empty push. They also
 * cover aggregated append versus OnReset, which restored rows are dropped, and that Initialize
 * keeps a value already held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace NORRATEC.Tests.Cache
{
    public class CachedSubjectTests
    {
        [Fact]
        public void Cached_subjects_write_through_restore_on_initialize_and_reset_on_clear()
        {
            using var folder = new CacheFolder();
            using (var app = folder.Start())
            {
                app.Profile.OnNext(new Note("me", 7));
                app.Notes.OnNext(new[] { new Note("a"), new Note("b") });
                // Feed appends, so these two batches restore as one list, "one" then "two".
                app.Feed.OnNext(new[] { new Note("one") });
                app.Feed.OnNext(new[] { new Note("two") });
                app.TaggedNotes.OnNext(new[] { new Note("x"), new Note("y") });
            }

            using (var app = folder.Start())
            {
                Assert.Equal(("me", 7), (app.Profile.Value.Text, app.Profile.Value.Number));
                Assert.Equal(new[] { "a", "b" }, Note.Texts(app.Notes.Value));
                Assert.Equal(new[] { "one", "two" }, Note.Texts(app.Feed.Value));
                Assert.Equal(new[] { "x", "y" }, Note.Texts(app.TaggedNotes.Value));
                // The enhancement is the row count, 2, and is computed only once for the whole
                // restore.
                Assert.All(app.TaggedNotes.Value, note => Assert.Equal(2, note.Number));
                Assert.Equal(1, app.TaggedNotes.EnhancementCalls);

                // The parameterless ClearCache resets every subject, whichever reason it is
                // registered for.
                app.Profile.ClearCache();
                app.Notes.ClearCache();
                app.Feed.ClearCache();
                app.TaggedNotes.ClearCache();

                Assert.Null(app.Profile.Value);
                Assert.Empty(app.Notes.Value);
                Assert.Empty(app.Feed.Value);
                Assert.Empty(app.TaggedNotes.Value);
                Assert.Null(app.Cache.FirstOrDefault<CachedProfile>());
                Assert.Empty(app.Cache.Get<CachedNoteRow>());
                Assert.Empty(app.Cache.Get<CachedFeedRow>());
                Assert.Empty(app.Cache.Get<CachedTaggedRow>());
            }
        }

        [Fact]
        public void A_single_subject_keeps_one_row_disposes_the_value_it_replaces_and_clears_on_null()
        {
            using var folder = new CacheFolder();
            using var app = folder.Start();
            var first = new Note("first");

            app.Profile.OnNext(first);
            app.Profile.OnNext(new Note("second"));

            // Replacing the value disposes the previous model and leaves exactly one stored row.
            Assert.True(first.IsDisposed);
            Assert.Equal("second", Assert.Single(app.Cache.Get<CachedProfile>()).Text);

            // Pushing null removes the stored row as well as the value.
            app.Profile.OnNext(null);

            Assert.Null(app.Profile.Value);
            Assert.Empty(app.Cache.Get<CachedProfile>());
        }

        [Fact]
        public void A_collection_subject_replaces_its_rows_clears_on_empty_and_ignores_empty_over_empty()
        {
            using var folder = new CacheFolder();
            using var app = folder.Start();
            var published = new List<IReadOnlyCollection<Note>>();
            // Records every published value, so the number of publishes can be counted.
            using var subscription = app.Notes.Subscribe(published.Add);

            app.Notes.OnNext(new[] { new Note("old") });
            // The second push replaces the rows, so "old" is gone rather than kept alongside.
            app.Notes.OnNext(new[] { new Note("a"), new Note("b") });

            Assert.Equal(new[] { "a", "b" }, app.Cache.Get<CachedNoteRow>().Select(r => r.Text));

            app.Notes.OnNext(new List<Note>());
            // The count is taken after the first empty push, so the assertion measures only the
            // second one, which must publish nothing.
            var afterClear = published.Count;
            app.Notes.OnNext(new List<Note>());

            Assert.Empty(app.Notes.Value);
            Assert.Empty(app.Cache.Get<CachedNoteRow>());
            Assert.Equal(afterClear, published.Count);
        }

        [Fact]
        public void An_aggregated_subject_appends_each_batch_and_a_reset_replaces_everything()
        {
            using var folder = new CacheFolder();
            using var app = folder.Start();
            var first = new Note("one");
            // The first model is kept so the test can see that OnReset disposes models from
            // earlier batches.
            app.Feed.OnNext(new[] { first });
            app.Feed.OnNext(new[] { new Note("two") });

            Assert.Equal(new[] { "one", "two" }, app.Cache.Get<CachedFeedRow>().Select(r => r.Text));

            app.Feed.OnReset(new[] { new Note("fresh") });

            Assert.True(first.IsDisposed);
            Assert.Equal(new[] { "fresh" }, Note.Texts(app.Feed.Value));
            Assert.Equal(new[] { "fresh" }, app.Cache.Get<CachedFeedRow>().Select(r => r.Text));
        }

        [Fact]
        public void Restoring_drops_rows_that_convert_to_nothing_but_the_enhanced_subject_keeps_them()
        {
            using var folder = new CacheFolder();
            using (var app = folder.Start())
            {
                // The rows are written directly with no Text, so ToNote turns them into null.
                app.Cache.Add(new List<CachedNoteRow> { new CachedNoteRow() });
                app.Cache.Add(new List<CachedTaggedRow> { new CachedTaggedRow(), new CachedTaggedRow { Text = "kept" } });
            }

            using (var app = folder.Start())
            {
                Assert.Empty(app.Notes.Value);
                // Notes drops rows that convert to null, while the tagged subject keeps them as
                // null entries in their stored order.
                Assert.Equal(new[] { null, "kept" }, Note.Texts(app.TaggedNotes.Value));
            }
        }

        [Fact]
        public void Initializing_again_does_not_overwrite_a_value_already_held()
        {
            using var folder = new CacheFolder();
            using var app = folder.Start();
            app.Notes.OnNext(new[] { new Note("held") });
            // The stored rows now differ from the held value, so a reload would show "other".
            app.Cache.Delete<CachedNoteRow>();
            app.Cache.Add(new CachedNoteRow { Text = "other" });

            app.Notes.Initialize();

            Assert.Equal(new[] { "held" }, Note.Texts(app.Notes.Value));
        }

    }
}
