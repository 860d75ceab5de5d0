/*
 * Describes one downloadable product entry; the Key attribute makes Id its identity, and the other
 * fields are free-form strings.
 */
using System.ComponentModel.DataAnnotations;

namespace EvviTo
{
    public class DownloadProductLink
    {
        [Key]
        public int Id { get; set; }
        public string ProductName { get; set; }
        public string ProductLink { get; set; }
        public string Type { get; set; }
        public string Version { get; set; }
        public string NotifyEMail { get; set; }
        public string UpdateDetails { get; set; }
    }
}
