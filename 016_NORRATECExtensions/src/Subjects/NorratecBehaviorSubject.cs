using System.Reactive.Subjects;

namespace NORRATEC.Extensions.Subjects
{
    /// <summary>
    /// Subject that keeps its latest value and hands it to every new subscriber; it starts with the
    /// default value.
    /// </summary>
    public class NorratecBehaviorSubject<T> : NorratecSubject<T>
    {
        private readonly BehaviorSubject<T> _behaviorSubject;

        public NorratecBehaviorSubject(T defaultValue = default)
            : this(new BehaviorSubject<T>(defaultValue), defaultValue)
        {
        }

        private NorratecBehaviorSubject(BehaviorSubject<T> behaviorSubject, T defaultValue)
            : base(behaviorSubject, defaultValue)
        {
            _behaviorSubject = behaviorSubject;
        }

        public T Value => _behaviorSubject.Value;
    }
}
