/*
 * A customer account row keyed by userId, with login name, password, first and last name and
 * email.
 */
namespace Eldavan.Models
{
    public partial class User
    {
        public int userId { get; set; }
        public string Username { get; set; }
        public string password { get; set; }
        public string FirstName { get; set; }
        public string Lastname { get; set; }
        public string Email { get; set; }
    }
}
