using System;

namespace NORRATEC.Extensions
{
    /// <summary>
    /// Fluent match of one value against predicates, checked in the order given; the first match wins
    /// and later predicates are not run.
    /// </summary>
    public sealed class Matcher<T, TResult>
    {
        private readonly T _value;
        private bool _isMatched;
        private TResult _result;

        public Matcher(T value)
        {
            _value = value;
        }

        public Matcher<T, TResult> When(Func<T, bool> predicate, TResult result)
        {
            if (!_isMatched && predicate(_value))
            {
                _isMatched = true;
                _result = result;
            }

            return this;
        }

        public TResult Else(TResult fallback) => _isMatched ? _result : fallback;
    }
}
