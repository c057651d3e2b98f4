namespace Exchange.Models
{
    /// <summary>
    /// A user of the admin side; nothing in this app reads its members.
    /// </summary>
    public class User
    {
    }
}
