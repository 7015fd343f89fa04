/*
 * Lists tag ids to include and to exclude when filtering; both sequences default to null.
 */
using System.Collections.Generic;

namespace ApiService.DTO.Args
{
    public class TagFilterArgs
    {
        public IEnumerable<long> IncludeTagIds { get; set; }

        public IEnumerable<long> ExcludeTagIds { get; set; }
    }
}
