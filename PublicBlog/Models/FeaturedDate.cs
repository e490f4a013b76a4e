/*
 * Entity mapped to the FeaturedDate table. It gives a Files row a featured period from StartDate
 * to EndDate, records the creating UserProfile, and carries an IsDeleted flag.
 */
namespace PublicBlog.Models
{
    using System;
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
        public virtual Files Files { get; set; }
        public virtual UserProfile UserProfile { get; set; }
    }
}
