/*
 * Holds one value, checks it against a replaceable list of rules, and publishes the overall
 * result. Setting Value hands the new value to ValidateRules through SetProperty's callback. That
 * method sets IsValid to true only if every rule passed, then signals that FirstErrorMessage may
 * have changed. SetRules does the same for the current value after it swaps the list. The two
 * observables turn property-change notifications into streams of the latest Value or IsValid.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using NORRATEC.Extensions;
using NORRATEC.Extensions.BaseObjects;
using NORRATEC.Extensions.Collections.Concurrent;
using NORRATEC.Mvvm.Common.Interfaces.Validation.Rules;

namespace NORRATEC.Mvvm.Common.Validation
{
    public enum ValidationTrigger
    {
        None = 0,
        LostFocus = 1,
        ValueChanged
    }

    public abstract class ValidatorBase<TValue> : NotifyPropertyChanged
    {
        #region Fields

        private readonly TValue _defaultValue;
        private TValue _value;
        private bool _isValid;

        #endregion

        #region Observables

        public IObservable<TValue> ValueChanged => this.GetPropertyChangedObservable(nameof(Value))
            .Select(_ => Value);

        public IObservable<bool> IsValidChanged => this.GetPropertyChangedObservable(nameof(IsValid))
            .Select(_ => IsValid);

        #endregion

        #region Properties

        public ConcurrentObservableList<IValidationRule<TValue>> Rules { get; }

        /// <summary>
        /// This is null when every rule passes; otherwise it is the fail text of the first failing
        /// rule in list order.
        /// </summary>
        public string FirstErrorMessage => Rules.FirstOrDefault(x => !x.IsValid)?.InvalidText;

        public TValue Value
        {
            get => _value;
            set => SetProperty(ref _value, value, () => ValidateRules(value));
        }

        public bool IsValid
        {
            get => _isValid;
            private set => SetProperty(ref _isValid, value);
        }

        #endregion

        #region Constructors

        protected ValidatorBase(TValue defaultValue = default)
        {
            _defaultValue = defaultValue;
            _value = _defaultValue;

            Rules = new ConcurrentObservableList<IValidationRule<TValue>>(null, false);
        }

        #endregion

        #region Public methods

        public void Reset()
        {
            // Restores the constructor's value through the property setter, so validation and
            // change notification follow the same path as any other assignment.
            Value = _defaultValue;
        }

        #endregion

        #region Protected methods

        protected void SetRules(System.Collections.Generic.IEnumerable<IValidationRule<TValue>> rules)
        {
            Rules.ReplaceWith(rules);
            OnPropertyChanged(nameof(Rules));

            // Validate the current value against the updated rules
            ValidateRules(Value);
        }

        #endregion

        #region Private methods

        private void ValidateRules(TValue value)
        {
            // Rules run concurrently and each writes only its own IsValid. Parallel.ForEach
            // returns only after all of them finish, so the next line reads complete results.
            Parallel.ForEach(Rules, rule => rule.Validate(value));

            // With no rules, All returns true, so the value counts as valid.
            IsValid = Rules.All(rule => rule.IsValid);

            OnPropertyChanged(nameof(FirstErrorMessage));
        }

        #endregion
    }
}
