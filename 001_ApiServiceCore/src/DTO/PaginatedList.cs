/*
 * One page of results. Items is null until assigned.
 */
using System.Collections.Generic;

namespace ApiService.Core.DTO
{
    public class PaginatedList<T>
    {
        public int PageNo { get; set; }
        public int PageSize { get; set; }
        public IEnumerable<T> Items { get; set; }
    }
}
