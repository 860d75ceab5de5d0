namespace EvviTo
{
    /// <summary>
    /// Reply of the product registration service (api/ProductRegistration) for a registered
    /// e-mail ID and mobile number: whether it found the registration, and how many days have
    /// passed since it was made.
    /// </summary>
    public class ProductRegistrationDetails
    {
        public bool IsSuccess { get; set; }
        public int NoOfDaysAsOnCurrentDate { get; set; }
    }
}
