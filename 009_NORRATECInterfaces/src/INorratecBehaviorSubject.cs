/*
 * Exposes a current Value; the covariant out T lets it be used as
 * INorratecBehaviorSubject<object>.
 */
namespace NORRATEC.Interfaces
{
    public interface INorratecBehaviorSubject<out T>
    {
        T Value { get; }
    }
}
