/*
 * Entity for the PerformanceMonitor table; each row logs one timed request with its run time,
 * duration, client IP address and request path.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace Veldavel.Data.Models
{
    [Table("PerformanceMonitor")]
    public class PerformanceMonitorModel
    {
        public int ID { get; set; }

        public DateTime ExecuteDate { get; set; }

        public double ProcessInterval { get; set; }

        public string IpAddress { get; set; }

        public string RequestPath { get; set; }
    }
}
