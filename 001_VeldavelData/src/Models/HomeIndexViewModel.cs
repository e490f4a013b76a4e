namespace Veldavel.Data.Models
{
    public class HomeIndexViewModel
    {
        /// <summary>
        /// Despite its name, this property holds a UserType value.
        /// </summary>
        public UserType BankBalanceState { get; set; }
    }
}
