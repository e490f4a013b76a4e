/*
 * Cuts one page out of a sequence and records the counts a pager needs. ToPagedList builds a
 * PagedList, which is itself the list of that page's items.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PublicBlog.Helpers
{
    /// <summary>
    /// One page of a sequence, with what a view needs to draw its page links.
    /// </summary>
    public interface IPagedList<T> : IEnumerable<T>
    {
        int PageIndex { get; }
        int PageSize { get; }
        int TotalItemCount { get; }
        int PageCount { get; }
        bool HasPreviousPage { get; }
        bool HasNextPage { get; }
    }

    public class PagedList<T> : List<T>, IPagedList<T>
    {
        public PagedList(IEnumerable<T> source, int pageIndex, int pageSize)
        {
            // The whole source is materialized once, both to count it and to take the page from
            // it.
            var items = source.ToList();
            PageIndex = pageIndex;
            PageSize = pageSize;
            TotalItemCount = items.Count;
            // Rounds up so that a partial last page counts: 25 items at size 10 give 2.5, so 3
            // pages.
            PageCount = (int)Math.Ceiling(TotalItemCount / (double)pageSize);
            AddRange(items.Skip(pageIndex * pageSize).Take(pageSize));
        }

        public int PageIndex { get; private set; }
        public int PageSize { get; private set; }
        public int TotalItemCount { get; private set; }
        public int PageCount { get; private set; }
        public bool HasPreviousPage { get { return PageIndex > 0; } }
        /// <summary>
        /// On index 2 of 3 pages, 3 &lt; 3 is false, so the last page has no next page.
        /// </summary>
        public bool HasNextPage { get { return PageIndex + 1 < PageCount; } }
    }

    public static class PagedListExtensions
    {
        /// <summary>
        /// pageIndex is zero-based.
        /// </summary>
        public static IPagedList<T> ToPagedList<T>(this IEnumerable<T> source, int pageIndex, int pageSize)
        {
            return new PagedList<T>(source, pageIndex, pageSize);
        }
    }
}
