/*
 * Paging input whose page number defaults to 1; because page is nullable, it can still be set to
 * null later.
 */
using System;

namespace Veldavel.Data.Models
{
    public class SearchModel
    {
        public Nullable<int> page { get; set; }

        public SearchModel()
        {
            page = 1; 
        }
    }
}
