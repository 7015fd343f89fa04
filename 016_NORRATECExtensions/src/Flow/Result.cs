namespace NORRATEC.Extensions.Flow
{
    /// <summary>
    /// Outcome of an operation: success with data (which may be null), or failure.
    /// </summary>
    public readonly struct Result<T, TError>
    {
        private readonly T _data;

        private Result(T data)
        {
            _data = data;
            IsSuccess = true;
        }

        public static Result<T, TError> Failure => default;

        public bool IsSuccess { get; }

        public T Data => _data;

        /// <summary>
        /// Returns whether the result is a success, not whether the data is non-null.
        /// </summary>
        public bool TryGetData(out T data)
        {
            data = _data;
            return IsSuccess;
        }

        public static implicit operator Result<T, TError>(T data) => new Result<T, TError>(data);
    }
}
