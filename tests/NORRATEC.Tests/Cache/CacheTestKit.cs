/*
 * Rebuilds the app's cache wiring in a StrongInject container over a throwaway folder, together
 * with a small note model and four cached subjects built on it. CacheFolder provides the folder
 * path as IDatabaseFilePathResolver and builds a new CacheContainer on each Start. A test can
 * therefore write in one container, dispose it and read in the next, as after a restart. The
 * subjects convert between Note and CachedNote subclasses, so each subclass is a separate stored
 * type, and each registers as IClearCache for either OutdatedCache or FirstRun. Note records its
 * own disposal, so tests can see which replaced values a subject disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CacheService;
using CacheService.Abstraction;
using CacheService.Abstraction.Enums;
using CacheService.Rx.Subjects;
using StrongInject;

namespace NORRATEC.Tests.Cache
{
    /// <summary>
    /// A temp folder standing for the app's database folder; each Start opens the app's cache
    /// registrations over the same database file, as a new start of the app would.
    /// </summary>
    internal sealed class CacheFolder : IDatabaseFilePathResolver, IDisposable
    {
        /// <summary>
        /// A GUID-named folder under the temp path is created per instance, so tests running side
        /// by side never share a database file.
        /// </summary>
        private readonly string _path = Directory.CreateDirectory(
            Path.Combine(Path.GetTempPath(), "norratec-cache-" + Guid.NewGuid().ToString("N"))).FullName;

        public string GetDatabasesFolderPath() => _path;

        public CacheContainer Start() => new CacheContainer(this);

        /// <summary>
        /// Recursively removes everything the cache wrote. Tests declare the folder before the app,
        /// so the container is disposed first.
        /// </summary>
        public void Dispose() => Directory.Delete(_path, true);
    }

    /// <summary>
    /// The cache registrations of NorratecFrameworkFormsModule (017) with four cached subjects as
    /// IClearCache participants, two for each reason.
    /// </summary>
    [Register(typeof(DatabaseProvider), Scope.SingleInstance, typeof(IDatabaseProvider))]
    [Register(typeof(CacheService.CacheService), typeof(ICacheService))]
    [Register(typeof(LiteDbFileLocalStorageService), typeof(IFileLocalStorageService))]
    [Register(typeof(CacheService.LocalStorageService), typeof(ILocalStorageService))]
    [Register(typeof(ProfileSubject), Scope.SingleInstance, typeof(ProfileSubject), typeof(IClearCache))]
    [Register(typeof(NotesSubject), Scope.SingleInstance, typeof(NotesSubject), typeof(IClearCache))]
    [Register(typeof(FeedSubject), Scope.SingleInstance, typeof(FeedSubject), typeof(IClearCache))]
    [Register(typeof(TaggedNotesSubject), Scope.SingleInstance, typeof(TaggedNotesSubject), typeof(IClearCache))]
    internal partial class CacheContainer : IContainer<ICacheService>, IContainer<ProfileSubject>,
        IContainer<NotesSubject>, IContainer<FeedSubject>, IContainer<TaggedNotesSubject>
    {
        /// <summary>
        /// The [Instance] field supplies the folder's resolver to any registered type that needs an
        /// IDatabaseFilePathResolver.
        /// </summary>
        [Instance] private readonly IDatabaseFilePathResolver _databaseFilePathResolver;

        public CacheContainer(IDatabaseFilePathResolver databaseFilePathResolver)
        {
            _databaseFilePathResolver = databaseFilePathResolver;
        }

        /// <summary>
        /// CacheService has no scope in its registration, so each read of this property may build a
        /// new service, but all of them share the single DatabaseProvider instance.
        /// </summary>
        public ICacheService Cache => ((IContainer<ICacheService>)this).Resolve().Value;
        /// <summary>
        /// Subjects are SingleInstance and registered under their own type and IClearCache, so the
        /// instance a test pushes values into is the same one ClearCache resets.
        /// </summary>
        public ProfileSubject Profile => ((IContainer<ProfileSubject>)this).Resolve().Value;
        public NotesSubject Notes => ((IContainer<NotesSubject>)this).Resolve().Value;
        public FeedSubject Feed => ((IContainer<FeedSubject>)this).Resolve().Value;
        public TaggedNotesSubject TaggedNotes => ((IContainer<TaggedNotesSubject>)this).Resolve().Value;
    }

    public class Note : IDisposable
    {
        public Note(string text, int number = 0)
        {
            Text = text;
            Number = number;
        }

        public string Text { get; }
        public int Number { get; }
        public bool IsDisposed { get; private set; }

        public void Dispose() => IsDisposed = true;

        /// <summary>
        /// Null-tolerant, so restored collections that hold null models compare as null entries.
        /// </summary>
        public static string[] Texts(IEnumerable<Note> notes) => notes.Select(n => n?.Text).ToArray();
    }

    public class CachedNote : CacheableItem
    {
        public string Text { get; set; }
        public int Number { get; set; }
        public List<string> Tags { get; set; }

        /// <summary>
        /// Copies text and number and gives every row a two-item tag list (its text plus "tag"), so
        /// list fields are written on every save.
        /// </summary>
        public static T From<T>(Note note) where T : CachedNote, new() =>
            new T { Text = note.Text, Number = note.Number, Tags = new List<string> { note.Text, "tag" } };

        /// <summary>
        /// A row without text converts to no model.
        /// </summary>
        public Note ToNote() => Text == null ? null : new Note(Text, Number);
    }

    /// <summary>
    /// One subclass per subject keeps their stored rows apart. CachedPlainRow belongs to no subject
    /// and is only cleared by a full clear.
    /// </summary>
    public class CachedProfile : CachedNote { }
    public class CachedNoteRow : CachedNote { }
    public class CachedFeedRow : CachedNote { }
    public class CachedTaggedRow : CachedNote { }
    public class CachedPlainRow : CachedNote { }

    public class ProfileSubject : SingleCachedSubject<Note, CachedProfile>
    {
        public ProfileSubject(ICacheService cacheService) : base(cacheService, ClearCacheReason.OutdatedCache) { }
        protected override Note ConvertCachedDataToModel(CachedProfile cachedData) => cachedData.ToNote();
        protected override CachedProfile ConvertModelToCachedData(Note data) => CachedNote.From<CachedProfile>(data);
    }

    public class NotesSubject : CollectionCachedSubject<Note, CachedNoteRow>
    {
        public NotesSubject(ICacheService cacheService) : base(cacheService, ClearCacheReason.FirstRun) { }
        protected override Note ConvertCachedDataToModel(CachedNoteRow cachedData) => cachedData.ToNote();
        protected override CachedNoteRow ConvertModelToCachedData(Note data) => CachedNote.From<CachedNoteRow>(data);
    }

    public class FeedSubject : AggregatedCollectionCachedSubject<Note, CachedFeedRow>
    {
        public FeedSubject(ICacheService cacheService) : base(cacheService, ClearCacheReason.OutdatedCache) { }
        protected override Note ConvertCachedDataToModel(CachedFeedRow cachedData) => cachedData.ToNote();
        protected override CachedFeedRow ConvertModelToCachedData(Note data) => CachedNote.From<CachedFeedRow>(data);
    }

    /// <summary>
    /// The enhancement is the number of cached rows; every restored note carries it as its number.
    /// </summary>
    public class TaggedNotesSubject : EnhancedCollectionCachedSubject<Note, CachedTaggedRow, int>
    {
        public TaggedNotesSubject(ICacheService cacheService) : base(cacheService, ClearCacheReason.FirstRun) { }
        /// <summary>
        /// Counts GetEnhancement calls, so a test can check the enhancement is computed once per
        /// restore rather than once per row.
        /// </summary>
        public int EnhancementCalls { get; private set; }

        protected override int GetEnhancement(List<CachedTaggedRow> cachedData)
        {
            EnhancementCalls++;
            // Example: two stored rows give an enhancement of 2, and every restored note gets
            // Number 2.
            return cachedData.Count;
        }

        /// <summary>
        /// A row without text gives null, like ToNote; the enhanced base keeps such nulls in its
        /// value, as CachedSubjectTests expects.
        /// </summary>
        protected override Note ConvertCachedDataToModel(CachedTaggedRow cachedData, int enhancement) =>
            cachedData.Text == null ? null : new Note(cachedData.Text, enhancement);

        protected override CachedTaggedRow ConvertModelToCachedData(Note data) => CachedNote.From<CachedTaggedRow>(data);
    }
}
