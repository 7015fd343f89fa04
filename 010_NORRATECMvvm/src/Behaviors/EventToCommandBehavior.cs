/*
 * Runs a bindable command whenever the event wired up by the base behavior fires. The command's
 * parameter is the explicit CommandParameter if set, otherwise the event arguments, which may
 * first be passed through the base's converter.
 */
using System;
using System.Globalization;
using System.Windows.Input;
using NORRATEC.Mvvm.BaseObjects;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Behaviors
{
    public class EventToCommandBehavior : EventBehaviorBase
    {
        public static BindableProperty CommandProperty = BindableProperty.CreateAttached("Command", typeof(ICommand),
            typeof(EventToCommandBehavior), null);

        public static BindableProperty CommandParameterProperty = BindableProperty.CreateAttached("CommandParameter",
            typeof(object), typeof(EventToCommandBehavior), null);

        public ICommand Command
        {
            get { return (ICommand) GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        protected override void OnFired(object sender, EventArgs eventArgs)
        {
            // Exceptions from the converter or the command are caught below and do not reach the
            // code that raised the event.
            try
            {
                if (Command == null)
                {
                    return;
                }

                object resolvedParameter = CommandParameter;
                // An explicit CommandParameter always wins, and event arguments that are null or
                // EventArgs.Empty leave the parameter null.
                if (resolvedParameter == null && eventArgs != null && eventArgs != EventArgs.Empty)
                {
                    resolvedParameter = eventArgs;
                    if (EventArgsConverter != null)
                    {
                        resolvedParameter = EventArgsConverter.Convert(eventArgs, typeof(object),
                            EventArgsConverterParameter, CultureInfo.CurrentUICulture);
                    }
                }

                // CanExecute gets the same resolved parameter, so a command that refuses it is
                // skipped silently.
                if (Command.CanExecute(resolvedParameter))
                {
                    Command.Execute(resolvedParameter);
                }
            }
            catch (Exception ex)
            {
                var message = ex.Message;
            }
        }
    }
}
