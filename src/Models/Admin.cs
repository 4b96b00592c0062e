/*
 * An admin account row with an integer key, user name and password.
 */
namespace Eldavan.Models
{
    public partial class Admin
    {
        public int Id { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
