/*
 * Entity for the ScheduleLog table; each row records one run of a scheduled trigger, with its name
 * and group, its start, last, next and final fire times, and which table it affected and how many
 * rows.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Veldavel.Data.Models
{
    [Table("ScheduleLog")]
    public class ScheduleLogModel
    {
        public int ID { get; set; }

        public string TriggerName { get; set; }

        public string TriggerGroupName { get; set; }

        /// <summary>
        /// Nullable, so a run can be logged without a last, next or final fire time, while
        /// StartDate must always hold a value.
        /// </summary>
        public DateTimeOffset? LastFireDate { get; set; }

        public DateTimeOffset? NextFireDate { get; set; }

        public DateTimeOffset StartDate { get; set; }

        public DateTimeOffset? FinalDate { get; set; }

        public int EffectedRowCount { get; set; }

        public string EffectedTableName { get; set; }

        public string TransactionDetail { get; set; }


    }
}
