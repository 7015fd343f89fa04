namespace NORRATEC.Extensions.Flow
{
    /// <summary>
    /// Error side of a <see cref="Result{T, TError}"/> that carries no details.
    /// </summary>
    public sealed class Error
    {
    }
}
