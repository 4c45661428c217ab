/*
 * Plain pair of ID and Description strings, referenced from User.usertype.
 */
using AlnoRexWMS.Entities;
using System.Data.SqlClient;
using AlnoRexWMS.Functions;

namespace AlnoRexWMS.Entities
{
    public class UserType
    {
        public string ID { get; set; }
        public string Description { get; set; }
    }
}
