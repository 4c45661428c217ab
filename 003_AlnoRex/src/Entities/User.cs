/*
 * Plain data holders for an application user and the user type it points to through usertype;
 * neither class has logic or validation.
 */
namespace AlnoRex.Entities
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
        public UserType usertype { get; set; }
        
    }

    public class UserType
    {
        public string ID { get; set; }
        public string Description { get; set; }
    }
}
