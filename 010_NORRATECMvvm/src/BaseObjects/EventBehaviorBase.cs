/*
 * Hooks a named event of the attached view through reflection and routes every raise to the
 * abstract OnFired. Attaching records the view, copies its binding context and registers the
 * event. A later EventName change swaps the handler, but only while attached, and detaching
 * unhooks the handler before forgetting the view. _eventInfo and _eventHandler hold the live
 * subscription so it can be removed later.
 */
using System;
using System.Reflection;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.BaseObjects
{
    /// <summary>
    /// Listens to the event named by EventName on the view it is attached to and calls OnFired
    /// each time it is raised. The behaviour takes the view's binding context, so its bindable
    /// properties can be bound like the view's own.
    /// </summary>
    public abstract class EventBehaviorBase : Behavior<View>
    {
        public static readonly BindableProperty EventNameProperty = BindableProperty.Create(
            nameof(EventName), typeof(string), typeof(EventBehaviorBase), null, propertyChanged: OnEventNameChanged);

        public static readonly BindableProperty EventArgsConverterProperty = BindableProperty.Create(
            nameof(EventArgsConverter), typeof(IValueConverter), typeof(EventBehaviorBase));

        public static readonly BindableProperty EventArgsConverterParameterProperty = BindableProperty.Create(
            nameof(EventArgsConverterParameter), typeof(object), typeof(EventBehaviorBase));

        /// <summary>
        /// Looked up once for all instances. CreateDelegate then binds it to each behaviour and to
        /// each event's own handler type. That works when the event's args derive from EventArgs
        /// and throws for signatures it cannot match.
        /// </summary>
        private static readonly MethodInfo FireMethod =
            typeof(EventBehaviorBase).GetTypeInfo().GetDeclaredMethod(nameof(Fire));

        private View _associatedObject;
        private EventInfo _eventInfo;
        private Delegate _eventHandler;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        /// <summary>
        /// Turns the event args into the value handed on, with EventArgsConverterParameter.
        /// </summary>
        public IValueConverter EventArgsConverter
        {
            get => (IValueConverter)GetValue(EventArgsConverterProperty);
            set => SetValue(EventArgsConverterProperty, value);
        }

        public object EventArgsConverterParameter
        {
            get => GetValue(EventArgsConverterParameterProperty);
            set => SetValue(EventArgsConverterParameterProperty, value);
        }

        protected abstract void OnFired(object sender, EventArgs eventArgs);

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            _associatedObject = bindable;
            // A behaviour does not take its view's binding context by itself, so the context is
            // copied now and again on every change through the handler added next.
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnAssociatedObjectBindingContextChanged;
            // An EventName set before attaching was skipped by OnEventNameChanged and is
            // registered here.
            RegisterEvent(EventName);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            // Unhooking comes before clearing _associatedObject, because removing the handler
            // needs the view it was added to.
            DeregisterEvent();
            bindable.BindingContextChanged -= OnAssociatedObjectBindingContextChanged;
            _associatedObject = null;
            base.OnDetachingFrom(bindable);
        }

        private static void OnEventNameChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var behavior = (EventBehaviorBase)bindable;
            if (behavior._associatedObject == null)
            {
                return;
            }

            // The old handler is removed first, so a rename never leaves the view raising two.
            behavior.DeregisterEvent();
            behavior.RegisterEvent((string)newValue);
        }

        /// <summary>
        /// A name the view has no event for throws, so a misspelt EventName shows at once.
        /// </summary>
        private void RegisterEvent(string eventName)
        {
            // Null or blank names hook nothing and are not an error.
            if (string.IsNullOrWhiteSpace(eventName))
            {
                return;
            }

            _eventInfo = _associatedObject.GetType().GetRuntimeEvent(eventName)
                         ?? throw new ArgumentException($"{nameof(EventBehaviorBase)}: can't register the '{eventName}' event.");
            _eventHandler = FireMethod.CreateDelegate(_eventInfo.EventHandlerType, this);
            _eventInfo.AddEventHandler(_associatedObject, _eventHandler);
        }

        private void DeregisterEvent()
        {
            // Guarded for the case where nothing was hooked, such as a blank EventName; the fields
            // are reset either way.
            if (_eventInfo != null && _eventHandler != null)
            {
                _eventInfo.RemoveEventHandler(_associatedObject, _eventHandler);
            }

            _eventInfo = null;
            _eventHandler = null;
        }

        private void Fire(object sender, EventArgs eventArgs)
        {
            OnFired(sender, eventArgs);
        }

        private void OnAssociatedObjectBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = _associatedObject.BindingContext;
        }
    }
}
