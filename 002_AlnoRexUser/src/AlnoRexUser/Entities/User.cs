/*
 * Plain data holders for a user and its user type, with no logic; usertype is a separate object
 * for joined data and stays null until assigned.
 */
namespace AlnoRexUser.Entities
{
    public class User
    {
        public string ID { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public string FullName { get; set; }

        public string Email { get; set; }

        public string SlmID { get; set; }

        public bool Active { get; set; }

        // Joined Tables
        public UserType usertype { get; set; }
    }

    public class UserType
    {
        public string ID { get; set; }

        public string Description { get; set; }
    }
}
