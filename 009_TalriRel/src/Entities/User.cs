/*
 * Serializable user record with login details, full name and email. It carries the user's
 * Customers and Addresses lists, a UserType reference and an isAdmin flag. isAdmin is a separate
 * member, not derived from usertype.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    /// <summary>
    /// The signed-in user's record, as MobileLogin returns it to the clients.
    /// </summary>
    [DataContract]
    public class User
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public string FullName { get; set; }
        [DataMember]
        public string Email { get; set; }
        /// <summary>
        /// Either list may be null, since nothing here sets them.
        /// </summary>
        [DataMember]
        public List<Customer> Customers { get; set; }
        [DataMember]
        public List<Address> Addresses { get; set; }
        [DataMember]
        public UserType usertype { get; set; }
        [DataMember]
        public bool isAdmin { get; set; }
    }
}
