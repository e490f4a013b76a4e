/*
 * Entity for the Musics table describing a track owned by a user through UserID, with file path,
 * size, artist, rating, listen count and a soft-delete flag. UserProfile is the navigation to that
 * owner.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Veldavel.Data.Models
{
    [Table("Musics")]
    public class Music
    {

        /// <summary>
        /// New tracks start undeleted with zero listens. CreateDate is not set here, so it stays
        /// DateTime.MinValue unless a caller assigns it.
        /// </summary>
        public Music()
        {
            this.IsDeleted = false;
            this.ListenCount = 0;
        }

        public int ID { get; set; }

        /// <summary>
        /// Required on a value type such as int never fails validation, because an int always holds
        /// a value; it only makes the column non-nullable.
        /// </summary>
        [Required]
        public int UserID { get; set; }


        [Required]
        public int Duration { get; set; }

        //Dinlenme sayısı
        [Required]
        public int ListenCount { get; set; }

        [Required]
        public double Size { get; set; }

        public string ReferenceURL { get; set; }

        [Required]
        public string Artist { get; set; }

        [Required]
        public double Rating { get; set; }

        [Required]
        public string Title { get; set; }

        [Required]
        public string FilePath { get; set; }

        [Required]
        public DateTime CreateDate { get; set; }

        [Required]
        public bool IsDeleted { get; set; }

        public virtual UserProfile UserProfile { get; set; }
    }
}
