/*
 * Pairs a connection identifier with a user name, with no table mapping declared.
 */
namespace Veldavel.Data.Models
{
    public class UserDetail
    {
        public string ConnectionId { get; set; }
        public string UserName { get; set; }
    }
}
