/*
 * Input for creating a user, with credentials and an admin flag.
 */
namespace Exchange.Models
{
    public class CreateUserArgs
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public bool IsAdmin { get; set; }
    }
}
