namespace Veldavel.Data.Models
{
    /// <summary>
    /// The type of HomeIndexViewModel.UserType; nothing reads its values, so it has none.
    /// </summary>
    public enum UserType
    {
    }
}
