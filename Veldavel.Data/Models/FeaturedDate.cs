/*
 * Entity mapped to the FeaturedDate table. It records a StartDate to EndDate period for a file,
 * tied to a user.
 */
namespace Veldavel.Data.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("FeaturedDate")]
    public class FeaturedDate
    {
        public int ID { get; set; }
        public System.DateTime StartDate { get; set; }
        public System.DateTime EndDate { get; set; }
        public int FileID { get; set; }
        public int UserID { get; set; }
        public System.DateTime CreateDate { get; set; }
        public bool IsDeleted { get; set; }
    
        /// <summary>
        /// Navigation properties are virtual, so Entity Framework can lazy-load them.
        /// </summary>
        public virtual Files Files { get; set; }
        public virtual UserProfile UserProfile { get; set; }
    }
}
