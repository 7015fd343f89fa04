/*
 * Exercises WizardViewModelBase through two small subclasses. SignUpWizard records which
 * navigation hooks run and which step view models raise CanGoNext. EmailWizard only supplies a
 * first step. Every step is a ContentView whose BindingContext is a new StepViewModel, so the
 * tests reach a step's state by casting CurrentStep.BindingContext. Steps are added with Push, and
 * movement is driven by executing the GoToNextStep and GoToPreviousStep commands. One test hosts a
 * page through FormsFixture.StartApp from the shared FormsCollection.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NORRATEC.Mvvm.BaseObjects;
using Xamarin.Forms;
using Xunit;

namespace NORRATEC.Tests.Mvvm
{
    [Collection(FormsCollection.Name)]
    public class WizardTests
    {
        [Fact]
        public void WizardStepsForwardAndBackOverItsStepViewModels()
        {
            // Initialize hands its data to the first step's view model, whose InitializeAsync
            // stores it in Data before calling the base.
            var wizard = new SignUpWizard();
            wizard.Initialize("first data");
            Assert.Equal("first data", ((StepViewModel)wizard.CurrentStep.BindingContext).Data);

            // Push only appends the prepared step, so the index stays 0 until GoToNextStep moves
            // it to 1 and runs NextStepNavigation ("next").
            wizard.Push(typeof(SecondStepView), "second data");
            wizard.GoToNextStep.Execute(null);

            Assert.Equal(1, wizard.CurrentStepIndex);
            Assert.IsType<SecondStepView>(wizard.CurrentStep);
            Assert.Equal("second data", ((StepViewModel)wizard.CurrentStep.BindingContext).Data);

            // With two steps, index 1 is the last one, so a further next keeps the index and runs
            // FinalStepNavigation instead.
            wizard.GoToNextStep.Execute(null);
            Assert.Equal(1, wizard.CurrentStepIndex);
            Assert.Equal(new[] { "next", "final" }, wizard.Calls);

            // The first back moves from 1 to 0 through PreviousStepNavigation. The second starts
            // at 0, cannot go lower, and runs GoBackStepNavigation.
            wizard.GoToPreviousStep.Execute(null);
            wizard.GoToPreviousStep.Execute(null);
            Assert.Equal(0, wizard.CurrentStepIndex);
            Assert.Equal(new[] { "next", "final", "previous", "go back" }, wizard.Calls);
        }

        [Fact]
        public void OnlyTheShownStepIsListenedToAndAGuardStopsTheMove()
        {
            var wizard = new SignUpWizard();
            // Without Initialize, the wizard already shows the step built by FirstStep, so its
            // view model can be taken before any move.
            var first = (StepViewModel)wizard.CurrentStep.BindingContext;
            wizard.Push(typeof(SecondStepView), null);
            wizard.GoToNextStep.Execute(null);
            var second = (StepViewModel)wizard.CurrentStep.BindingContext;

            // Only the step on screen is listened to. After the move to index 1, the first step's
            // CanGoNext change never reaches HandleCanGoNextChanged.
            second.ChangeCanGoNext();
            first.ChangeCanGoNext();
            Assert.Equal(new[] { second }, wizard.CanGoNextSenders);

            // The BeforePreviousStepNavigation override returns false here, which cancels the
            // move, so the index stays at 1.
            wizard.AllowBack = false;
            wizard.GoToPreviousStep.Execute(null);
            Assert.Equal(1, wizard.CurrentStepIndex);
        }

        [Fact]
        public void SettingTheStepIndexMovesOneStepAtMost()
        {
            var wizard = new SignUpWizard();
            wizard.Push(typeof(SecondStepView), null);
            wizard.Push(typeof(SecondStepView), null);

            // There are three steps (the first plus two pushed). Assigning 2 from index 0 ends at
            // 1, so the test expects a jump to be cut to a single step.
            wizard.CurrentStepIndex = 2;

            Assert.Equal(1, wizard.CurrentStepIndex);
        }

        [Fact]
        public void TheFirstStepPushesTheNextStepAndEnablesNext()
        {
            var wizard = new SignUpWizard();
            var first = (StepViewModel)wizard.CurrentStep.BindingContext;

            // PushStep on the step view model reaches the wizard's HandleStepPushed, which calls
            // Push, so the view becomes Steps[1] while the first step is still current.
            first.PushSecondStep();
            first.ChangeCanGoNext();

            Assert.IsType<SecondStepView>(wizard.Steps[1]);
            Assert.Equal(new[] { first }, wizard.CanGoNextSenders);
        }

        [Fact]
        public void APageBoundToTheCurrentStepShowsTheStepMovedTo()
        {
            var wizard = new SignUpWizard();
            wizard.Push(typeof(SecondStepView), null);
            // Content is bound to CurrentStep, so the page only changes if the move raises a
            // property change for CurrentStep.
            var page = new ContentPage { BindingContext = wizard };
            page.SetBinding(ContentPage.ContentProperty, nameof(wizard.CurrentStep));
            FormsFixture.StartApp(page);

            wizard.GoToNextStep.Execute(null);

            Assert.IsType<SecondStepView>(page.Content);
        }

        [Fact]
        public void EachWizardsFirstStepKeepsTheDataItIsInitialisedWith()
        {
            // FirstStep returns a new view on every read. Each wizard must therefore hold its own
            // initialised first step rather than sharing one.
            var first = new EmailWizard();
            var second = new EmailWizard();

            first.Initialize("ann@example.com");
            second.Initialize("bob@example.com");

            Assert.Equal("ann@example.com", ((StepViewModel)first.CurrentStep.BindingContext).Data);
            Assert.Equal("bob@example.com", ((StepViewModel)second.CurrentStep.BindingContext).Data);
        }

        /// <summary>
        /// Test wizard that logs each navigation hook into Calls before delegating to the base, and
        /// makes the back guard switchable.
        /// </summary>
        private sealed class SignUpWizard : WizardViewModelBase<ContentView, StepViewModel>
        {
            public SignUpWizard() : base(null, null)
            {
            }

            /// <summary>
            /// Hook names in call order, compared with whole arrays in the asserts.
            /// </summary>
            public List<string> Calls { get; } = new List<string>();

            /// <summary>
            /// Each sender passed to HandleCanGoNextChanged, in arrival order, duplicates included.
            /// </summary>
            public List<object> CanGoNextSenders { get; } = new List<object>();

            /// <summary>
            /// Read only by the BeforePreviousStepNavigation override. It is true by default, so
            /// back moves are allowed unless a test turns this off.
            /// </summary>
            public bool AllowBack { get; set; } = true;

            protected override ContentView FirstStep => new FirstStepView();

            /// <summary>
            /// Blocks on PrepareNextView with .Result and appends the view to Steps without
            /// changing the current index.
            /// </summary>
            public void Push(Type viewType, object data) => Steps.Add(PrepareNextView(viewType, data).Result);

            protected override Task NextStepNavigation()
            {
                Calls.Add("next");
                return base.NextStepNavigation();
            }

            protected override Task FinalStepNavigation()
            {
                Calls.Add("final");
                return base.FinalStepNavigation();
            }

            protected override Task PreviousStepNavigation()
            {
                Calls.Add("previous");
                return base.PreviousStepNavigation();
            }

            protected override Task GoBackStepNavigation()
            {
                Calls.Add("go back");
                return base.GoBackStepNavigation();
            }

            /// <summary>
            /// The &amp;&amp; short-circuits, so when AllowBack is false the base guard is never
            /// awaited.
            /// </summary>
            protected override async Task<bool> BeforePreviousStepNavigation()
                => AllowBack && await base.BeforePreviousStepNavigation();

            protected override void HandleCanGoNextChanged(object sender, bool canGoNext) => CanGoNextSenders.Add(sender);

            /// <summary>
            /// Steps requested by a step view model's PushStep are added through the same path the
            /// tests use.
            /// </summary>
            protected override void HandleStepPushed(object sender, (Type ViewType, object Parameter) args) => Push(args.ViewType, args.Parameter);
        }

        /// <summary>
        /// Uses View rather than ContentView as the step type, and overrides nothing but FirstStep.
        /// </summary>
        private sealed class EmailWizard : WizardViewModelBase<View, StepViewModel>
        {
            public EmailWizard() : base(null, null)
            {
            }

            protected override View FirstStep => new FirstStepView();
        }

        /// <summary>
        /// Step view model that always allows moving on and keeps whatever navigation data it was
        /// initialised with in Data.
        /// </summary>
        private sealed class StepViewModel : WizardStepViewModelBase
        {
            public StepViewModel() : base(null, null)
            {
            }

            public object Data { get; private set; }

            /// <summary>
            /// Always allows moving on, with a null view type and null parameter in the result
            /// tuple.
            /// </summary>
            public override Task<(bool, Type, object)> CanGoNextAsync() => Task.FromResult((true, (Type)null, (object)null));

            public void ChangeCanGoNext() => OnCanGoNextChanged();

            public void PushSecondStep() => PushStep(typeof(SecondStepView), null);

            /// <summary>
            /// Clearing resets Data to null.
            /// </summary>
            public override void ClearProperties() => Data = null;

            public override Task InitializeAsync(object navigationData)
            {
                Data = navigationData;
                return base.InitializeAsync(navigationData);
            }
        }

        private sealed class FirstStepView : ContentView
        {
            /// <summary>
            /// Each view builds its own view model, so every step instance has separate state.
            /// </summary>
            public FirstStepView() => BindingContext = new StepViewModel();
        }

        private sealed class SecondStepView : ContentView
        {
            public SecondStepView() => BindingContext = new StepViewModel();
        }
    }
}
