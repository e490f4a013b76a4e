namespace Veldavel.Data.Models
{
    /// <summary>
    /// The type of HomeIndexViewModel.BankBalanceState; nothing reads its values, so it has none.
    /// </summary>
    public enum UserType
    {
    }
}
