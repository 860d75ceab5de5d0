/*
 * Groups a user's company, contact and postal address strings with who last changed them and when;
 * LastUpdatedOn stays null until set.
 */
using System;

namespace EvviTo
{
    public class ClientAddressDetails

    {
        public string UserId { get; set; }
        public string CompanyName { get; set; }
        public string ContactPerson { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Pin { get; set; }
        public string LastUpdatedBy { get; set; }
        public DateTime? LastUpdatedOn { get; set; }
    }
}
