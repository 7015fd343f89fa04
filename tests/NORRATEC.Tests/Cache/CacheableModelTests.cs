/*
 * Round-trip tests for the app's cacheable DTO records, driven by reflection. For each listed
 * type, the theory finds the constructor taking a source model and fills that source with distinct
 * values through Filler. It then builds the record, stores it in one container, reads it back in
 * the next and compares every property the record shares by name with the source. Some records
 * take a second constructor argument, given as the theory's parent id, which must come back on a
 * property the record type itself declares. A second test checks the record's copy constructor
 * against a source enriched with extra fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CacheService.Abstraction;
using LocalStorageService.DTO.Clerks;
using LocalStorageService.DTO.Location;
using LocalStorageService.DTO.LoyaltyApp;
using LocalStorageService.DTO.Member;
using LocalStorageService.DTO.MenuFlow;
using LocalStorageService.DTO.OnlineMenu;
using LocalStorageService.DTO.Product;
using LocalStorageService.DTO.Tags;
using Xunit;

namespace NORRATEC.Tests.Cache
{
    public class CacheableModelTests
    {
        /// <summary>
        /// A null parent id means the constructor takes only the source. The 43L is a long because
        /// the final check uses object Equals, where a boxed int never equals a boxed long.
        /// </summary>
        public static TheoryData<Type, object> Models => new TheoryData<Type, object>
        {
            { typeof(CacheableLocalClerkBusinessModel), null },
            { typeof(CacheableLocalOnlineOrderingLocationModel), null },
            { typeof(CacheableLocalOpeningHoursModel), null },
            { typeof(CacheableLocalLoyaltyAppContactFormReasonModel), null },
            { typeof(CacheableLocalLoyaltyAppPromotionModel), null },
            { typeof(CacheableLocalMemberFreeProductModel), null },
            { typeof(CacheableLocalMemberModel), null },
            { typeof(CacheableLocalMemberTierModel), null },
            { typeof(CacheableLocalMemberVoucherIssuedModel), null },
            { typeof(CacheableLocalMenuFlowDetailsModel), null },
            { typeof(CacheableLocalMenuFlowPageModel), null },
            { typeof(CacheableLocalMenuFlowProductModel), null },
            { typeof(CacheableLocalOnlineMenuPageResponseModel), 41 },
            { typeof(CacheableLocalOnlineMenuProductResponseModel), 42 },
            { typeof(CacheableLocalOnlineMenuResponseModel), null },
            { typeof(CacheableLocalProductCategoryLookupModel), null },
            { typeof(CacheableLocalProductTagModel), 43L },
        };

        /// <summary>
        /// Every field the record shares with its source model holds the model's value, when built
        /// and after a round trip through the cache file.
        /// </summary>
        [Theory]
        [MemberData(nameof(Models))]
        public void A_cacheable_model_keeps_every_field_of_its_source_through_the_cache(Type cacheableType, object parentId)
        {
            // Skips the copy constructor, whose first parameter is the record type. Single fails
            // the case if a type has no such constructor or more than one.
            var constructor = cacheableType.GetConstructors().Single(c => c.GetParameters().Length > 0 && c.GetParameters()[0].ParameterType != cacheableType);
            // Depth 0 lets nested lists be filled down to three levels.
            var source = Filler.Create(constructor.GetParameters()[0].ParameterType, 0);
            var record = constructor.Invoke(parentId == null ? new[] { source } : new[] { source, parentId });
            using var folder = new CacheFolder();
            // Add and Get are generic, so they are called through Invoke with the record's runtime
            // type.
            using (var app = folder.Start())
                Invoke(app.Cache, nameof(ICacheService.Add), cacheableType, record);

            object stored;
            using (var app = folder.Start())
                stored = ((IEnumerable)Invoke(app.Cache, nameof(ICacheService.Get), cacheableType)).Cast<object>().Single();

            // Shared properties are matched by name only. NotEmpty keeps the loop from passing
            // vacuously when no names line up.
            var shared = source.GetType().GetProperties().Where(p => cacheableType.GetProperty(p.Name) != null).ToList();
            Assert.NotEmpty(shared);
            foreach (var property in shared)
            {
                var expected = property.GetValue(source);
                // First checks the constructor's copy, then the copy read back after the restart.
                Assert.True(Filler.Same(expected, cacheableType.GetProperty(property.Name).GetValue(record)), property.Name + " is not copied");
                Assert.True(Filler.Same(expected, cacheableType.GetProperty(property.Name).GetValue(stored)), property.Name + " does not come back from the cache");
            }

            if (parentId != null)
                Assert.Contains(cacheableType.GetProperties(), p => p.DeclaringType == cacheableType && Equals(p.GetValue(stored), parentId));
        }

        [Fact]
        public void A_location_record_built_from_the_base_record_as_the_locations_logic_does_keeps_its_fields_and_enrichment()
        {
            // Distance and Image are set after construction, so they are enrichment that does not
            // come from the API model.
            var source = new CacheableLocalOnlineOrderingLocationModel((ApiService.DTO.Location.OnlineOrderingLocationModel)Filler.Create(typeof(ApiService.DTO.Location.OnlineOrderingLocationModel), 0))
            {
                Distance = 2.5,
                Image = "http://images.test/7.png"
            };

            // Passing a record picks the copy constructor, the one the theory skips. All
            // properties, the enrichment included, must carry over.
            var copy = (CacheableLocalOnlineOrderingLocationModel)Activator.CreateInstance(typeof(CacheableLocalOnlineOrderingLocationModel), source);

            Assert.All(typeof(CacheableLocalOnlineOrderingLocationModel).GetProperties(),
                p => Assert.True(Filler.Same(p.GetValue(source), p.GetValue(copy)), p.Name));
        }

        /// <summary>
        /// Picks the ICacheService method by name and argument count, then closes it over the
        /// record type. Overloads whose first parameter is an IEnumerable, the list forms, are
        /// excluded.
        /// </summary>
        private static object Invoke(ICacheService cache, string name, Type type, params object[] arguments) =>
            typeof(ICacheService).GetMethods().Single(m => m.Name == name && m.GetParameters().Length == arguments.Length
                    && (arguments.Length == 0 || !typeof(IEnumerable).IsAssignableFrom(m.GetParameters()[0].ParameterType)))
                .MakeGenericMethod(type).Invoke(cache, arguments);

        /// <summary>
        /// Fills models with a distinct non-default value in every settable property.
        /// </summary>
        private static class Filler
        {
            /// <summary>
            /// Shared across all calls and never reset, so every value created in a run differs
            /// from the others.
            /// </summary>
            private static int _next = 1;

            public static object Create(Type type, int depth)
            {
                // Nullable types are unwrapped, so an int? property gets a plain int value.
                var underlying = Nullable.GetUnderlyingType(type) ?? type;
                // The counter advances even for bool, Guid and enum values, which do not use it.
                var n = _next++;
                if (underlying == typeof(string)) return "text" + n;
                if (underlying == typeof(bool)) return true;
                if (underlying == typeof(DateTime)) return new DateTime(2021, 3, 4, 5, 6, 7).AddDays(n);
                if (underlying == typeof(TimeSpan)) return TimeSpan.FromMinutes(n);
                if (underlying == typeof(Guid)) return Guid.NewGuid();
                if (underlying.IsEnum) return Enum.GetValues(underlying).Cast<object>().Last();
                // Decimal and double get a fractional part: with n = 5 a decimal becomes 5.5, a
                // double 5.5, and an int 5.
                if (underlying.IsPrimitive || underlying == typeof(decimal)) return Convert.ChangeType(n + (underlying == typeof(decimal) || underlying == typeof(double) ? 0.5m : 0), underlying);
                if (underlying != typeof(string) && typeof(IEnumerable).IsAssignableFrom(underlying))
                {
                    // The result is always a List of the element type, holding two elements down
                    // to depth 3 and none below, which ends recursion through nested models.
                    var element = underlying.IsArray ? underlying.GetElementType() : underlying.GetGenericArguments()[0];
                    var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                    if (depth < 3)
                        for (var i = 0; i < 2; i++) list.Add(Create(element, depth + 1));
                    return list;
                }

                // Any other type is built with its parameterless constructor, and each writable,
                // non-indexer property is filled one level deeper.
                var instance = Activator.CreateInstance(underlying);
                foreach (var property in underlying.GetProperties().Where(p => p.CanWrite && p.GetIndexParameters().Length == 0))
                    property.SetValue(instance, Create(property.PropertyType, depth + 1));
                return instance;
            }

            /// <summary>
            /// Equal values, sequences of same items, or models with same fields; dates compare by
            /// their clock value, as the cache gives them back in local time.
            /// </summary>
            public static bool Same(object expected, object actual)
            {
                // Two nulls are equal; one null against a value is not.
                if (expected == null || actual == null) return expected == null && actual == null;
                if (expected is string || expected.GetType().IsPrimitive || expected is decimal || expected is Enum
                    || expected is TimeSpan || expected is Guid) return expected.Equals(actual);
                // Ticks alone are compared, ignoring DateTimeKind, so a value returned in local
                // time with the same clock reading matches.
                if (expected is DateTime date) return actual is DateTime other && date.Ticks == other.Ticks;
                if (expected is IEnumerable sequence)
                {
                    var items = sequence.Cast<object>().ToList();
                    var others = ((IEnumerable)actual).Cast<object>().ToList();
                    // Sequences must have the same count and match item by item in order,
                    // recursively.
                    return items.Count == others.Count && items.Zip(others, Same).All(x => x);
                }

                // Any other object compares every public instance property of the expected type,
                // read from both sides through the same PropertyInfo.
                return expected.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .All(p => Same(p.GetValue(expected), p.GetValue(actual)));
            }
        }
    }
}
