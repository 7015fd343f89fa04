/*
 * Runs MemberSubject inside CoreApp, a fuller app host, to check two things. A member with every
 * field filled must survive a restart through the cache, and signing out by pushing null or
 * clearing with OutdatedCache must leave nothing to restore. The collection attribute keeps these
 * tests from running in parallel with others in ProcessWideStateCollection. Each test builds its
 * own CoreApp, and xUnit disposes it through IDisposable.
 */
using System;
using System.Linq;
using System.Reflection;
using ApiService.DTO.Enums;
using ApiService.DTO.Member;
using CacheService.Abstraction;
using CacheService.Abstraction.Enums;
using NORRATEC.Core.Subjects;
using NORRATEC.Tests.Foundation;
using Xunit;

namespace NORRATEC.Tests.Core
{
    [Collection(ProcessWideStateCollection.Name)]
    public sealed class MemberCacheTests : IDisposable
    {
        private readonly CoreApp _app = new CoreApp();

        public void Dispose() => _app.Dispose();

        [Fact]
        public void The_member_is_restored_from_the_cache_with_every_field_at_the_next_start()
        {
            var member = FilledMember();
            _app.Get<MemberSubject>().OnNext(member);

            _app.Restart();
            var subject = _app.Get<MemberSubject>();

            // NotSame shows the value came back from storage, not the object pushed before the
            // restart; strict Equivalent compares every field.
            Assert.NotSame(member, subject.Value);
            Assert.Equivalent(member, subject.Value, strict: true);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void A_signed_out_member_or_an_outdated_cache_leaves_nothing_to_restore(bool outdatedCache)
        {
            var subject = _app.Get<MemberSubject>();
            subject.OnNext(FilledMember());

            if (outdatedCache)
                _app.Get<ICacheService>().ClearCache(ClearCacheReason.OutdatedCache);
            else
                subject.OnNext(null);

            Assert.Null(subject.Value);
            // The value must still be null after the restart, so the reset also reached the stored
            // member.
            _app.Restart();
            Assert.Null(_app.Get<MemberSubject>().Value);
        }

        /// <summary>
        /// Every settable field holds a value of its own, none of them the type's default.
        /// </summary>
        private static MemberModel FilledMember()
        {
            var member = new MemberModel();
            var n = 1;
            // The counter n grows per property. Strings embed the property name, numbers are n*10,
            // and a decimal adds 0.5, so a third property of type decimal gets 30.5.
            foreach (var property in typeof(MemberModel).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite))
            {
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                object value = type == typeof(string) ? property.Name + "-" + n
                    : type == typeof(bool) ? true
                    : type == typeof(DateTime) ? new DateTime(2020, 1, 1, 8, 30, 0).AddDays(n)
                    : type == typeof(MemberSex) ? MemberSex.Male
                    : Convert.ChangeType(n * 10 + 0.5m * (type == typeof(decimal) ? 1 : 0), type);
                property.SetValue(member, value);
                n++;
            }

            return member;
        }
    }
}
