/*
 * Data holder for a user account. MBUSerTypeID and usertype are set independently, so nothing here
 * keeps the ID string and the UserType object in step.
 */
using AlnoRexWMS.Entities;
using System.Data.SqlClient;
using AlnoRexWMS.Functions;

namespace AlnoRexWMS.Entities
{
    public partial class User
    {
        public string ID { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string SlmID { get; set; }
        public string MBUSerTypeID { get; set; }
        public bool Active { get; set; }
        public UserType usertype { get; set; }
    }
}
